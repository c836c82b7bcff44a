/*
 * Drives the result and ranking scenes: each check seeds the game's counts on dataManager, has it
 * finish the game, waits for the fade and reads the screen back. Numbers are read digit by digit
 * from animator states, so hidden leading zeros drop out of the string. Buttons are judged by the
 * scene they load, and the tweet button by the URL it writes to the output.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class resultTest : playerTest {
    // the result of a game with these counts, its screen faded in
    void result(string folder = "edit_normal") {
        start("result");
        // A fresh SaveData keeps bests left by another test out of what the screen shows.
        dataManager.Data = new SaveData();
        dataManager.scrollFolder = folder;
        dataManager.Score = 1234;
        dataManager.EvalPerfect = 10;
        dataManager.EvalGreat = 5;
        dataManager.EvalMiss = 3;
        dataManager.ComboMax = 12;
        dataManager.result(true);
        faded();
    }

    // the digits name00… (or name0…) that show, each its animator's state less the "n"
    static string digits(string name, string format = "00") {
        var s = "";
        // The loop ends at the first missing index, so the digit objects must be numbered without
        // gaps.
        for (int i = 0; find(name + i.ToString(format)) != null; i++) {
            if (shown(name + i.ToString(format))) s += state(name + i.ToString(format)).Substring(1);
        }
        return s;
    }

    [Fact]
    public void resultShowsTheGameWithLeadingZerosHidden() {
        result();
        Assert.Equal("1234", digits("point"));
        // jump is perfect plus great, 10 + 5 = 15, while good at zero still shows a single 0.
        Assert.Equal("15", digits("jump"));
        Assert.Equal("12", digits("combo"));
        Assert.Equal("10", digits("perfect"));
        Assert.Equal("5", digits("great"));
        Assert.Equal("0", digits("good"));
        Assert.Equal("3", digits("miss"));
        Assert.NotNull(find("best_point"));
        Assert.NotNull(find("best_jump"));
        Assert.Null(find("best_good"));
        Assert.NotNull(find("update"));
    }

    [Fact]
    public void resultButtonsLoadTheirScenes() {
        foreach (var (button, scene) in new[] { ("button_retry", "game"), ("button_ranking", "ranking"), ("button_title", "title"), ("button_gallery", "gallery") }) {
            result();
            p.Click(button);
            loads(scene);
            // Retry resets the score to 0 before the game loads, and the other buttons keep 1234.
            Assert.Equal(button == "button_retry" ? 0 : 1234, dataManager.Score);
        }
    }

    [Fact]
    public void tweetsNameTheScoreAndTheMode() {
        result();
        Assert.Contains("OpenURL: https://twitter.com/intent/tweet?text=I+got+1234+points+in+Normal+mode!+Everyone+let%27s+Moe+Jump!+%23MoeJump", output(() => p.Click("twitter")));
        result("edit_abnormal");
        Assert.Contains("in+Hard+mode!", output(() => p.Click("twitter")));
    }

    [Fact]
    public void rankingShowsTheBestsAndTweetsTheBestScore() {
        start("ranking");
        dataManager.Data = new SaveData { BestPoint = 1000 };
        dataManager.Score = 305;
        dataManager.EvalPerfect = 40;
        dataManager.ComboMax = 7;
        dataManager.result(true);
        faded();
        // The saved best of 1000 beats the score of 305, so it stays and no update_point appears,
        // while jump and combo get update marks.
        Assert.Equal("1000", digits("point", "0"));
        Assert.Equal("40", digits("jump", "0"));
        Assert.Equal("7", digits("combo", "0"));
        Assert.Null(find("update_point"));
        Assert.NotNull(find("update_jump"));
        Assert.NotNull(find("update_combo"));
        Assert.Contains("OpenURL: https://twitter.com/intent/tweet?text=My+high+score+is+1000+points", output(() => p.Click("twitter")));
    }

    [Fact]
    public void rankingGoesBackWhereItCameFrom() {
        titleShown();
        p.Click("button2");
        loads("ranking");
        faded();
        p.Click("back");
        loads("title");

        play();
        for (int i = 0; i < 6; i++) miss();
        // Six misses end the play, and the result scene must load within 500.
        waitFor(() => SceneManager.loadedScene == "result", 500);
        faded();
        p.Click("button_ranking");
        loads("ranking");
        faded();
        // back returns to where ranking was opened from: the title before, and the result now.
        p.Click("back");
        loads("result");
    }
}
