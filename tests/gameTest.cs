/*
 * Plays the game scene through the player and reads each outcome from object positions, Animator
 * states and dataManager. The tests cover scroll movement and looping, scoring by the distance at
 * release, misses, level speed, the bonus heart, fevers, pause, game over and the result totals.
 * Each test starts fresh through play, and the helpers hit, miss and next then act on the button
 * nearest the centre.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class gameTest : playerTest {
    /// <summary>
    /// These are the three scroll holders that sceneTable makes for the game scene.
    /// </summary>
    static readonly string[] scrolls = { "scrollA", "scrollB", "scrollC" };

    // how far the moving scroll goes in a frame
    float speed() {
        var before = scrolls.Select(n => x(find(n))).ToArray();
        p.Wait(1);
        // With the bar on the left the moving scroll goes right, so the largest x change over one
        // frame is its step.
        return scrolls.Select((n, i) => x(find(n)) - before[i]).Max();
    }

    [Fact]
    public void scrollsOfThePlayListRunInTurnAndLoop() {
        play();
        Assert.Null(find("return"));
        // The first scroll puts a flick_u on its third button.
        Assert.Equal("flick_u", state("button03"));
        float a = x(find("scrollA"));
        p.Wait(10);
        Assert.True(x(find("scrollA")) > a);
        // scroll1 follows in the next free scroll, then scroll0 again
        waitFor(() => state("button22") == "flick_d");
        // button22 belongs to scrollB, whose buttons are numbered from 21, and at that point
        // scrollB is still left of −9.
        Assert.True(x(find("scrollB")) < -9);
        // scrollA runs its course and drops below −9 again within 1500 frames, reloaded with the
        // first scroll, so button03 and button01 read as they did at the start.
        waitFor(() => x(find("scrollA")) < -9, 1500);
        Assert.Equal("flick_u", state("button03"));
        Assert.Equal("tap", state("button01"));
    }

    [Fact]
    public void hitsScoreByTheirDistanceFromTheCentre() {
        play();
        // A release at x −0.05 is perfect and scores 7.
        hit();
        Assert.Equal(7, dataManager.Score);
        Assert.Equal(1, dataManager.EvalPerfect);
        Assert.Equal("eval_perfect", state("eval"));
        Assert.Equal("tap", state("chara"));
        Assert.True(find("Particle").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("n7", state("point5"));
        // A release at 0.15 is great: 7 + 3 = 10.
        hit(0.15f);
        Assert.Equal(10, dataManager.Score);
        Assert.Equal(1, dataManager.EvalGreat);
        Assert.Equal("eval_great", state("eval"));
        // A release at 0.5 is good: 10 + 1 = 11, and the combo reaches 3.
        hit(0.5f);
        Assert.Equal(11, dataManager.Score);
        Assert.Equal(1, dataManager.EvalGood);
        Assert.Equal("flick_u", state("chara"));
        Assert.Equal(3, dataManager.Combo);
        Assert.Equal("n3", state("combo2"));
        // the next button passes unhit: the combo is gone, the hearts stay
        var b = next();
        // Waiting until x passes 1.0, plus one more frame, lets the button go by unhit. The hearts
        // stay at their full 6.
        waitFor(() => x(b) > 1.0f);
        p.Wait(1);
        Assert.Equal(0, dataManager.Combo);
        Assert.Equal(3, dataManager.ComboMax);
        Assert.Equal(6, dataManager.Heart);
    }

    [Fact]
    public void aMissCostsAHeartAndTheCombo() {
        play();
        hit();
        miss();
        Assert.Equal(0, dataManager.Combo);
        Assert.Equal(1, dataManager.EvalMiss);
        // The six hearts are life0 to life5, and the first miss hides life5.
        Assert.False(shown("life5"));
        Assert.Equal("eval_miss", state("eval"));
        Assert.StartsWith("miss", state("chara"));
        // The next unhit button turns gray, and later it returns to tap.
        Assert.Equal("tap_gray", state("button02"));
        // the wrong flick is a miss too
        var b = next();
        Assert.Equal("tap_gray", b.GetComponent<Animator>().state);
        waitFor(() => b.GetComponent<Animator>().state == "tap");
        var up = next();
        // Taps are hit until the next button asks for flick_u.
        while (up.GetComponent<Animator>().state != "flick_u") { hit(); up = next(); }
        waitFor(() => x(up) >= -0.05f);
        p.Flick("down");
        // After two misses, 6 − 2 = 4 hearts remain.
        Assert.Equal(4, dataManager.Heart);
        Assert.Equal(2, dataManager.EvalMiss);
    }

    [Fact]
    public void theLevelRisesWithTimeAndFallsWithMisses() {
        // the settings read the same on a device whose decimals take a comma
        var culture = CultureInfo.CurrentCulture;
        // This is a clone of the invariant culture with comma decimals and dot grouping. The
        // finally block puts the old culture back so the other tests are unaffected.
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try {
            play();
            float first = speed();
            // The speed per frame is 0.025 at the start, 0.0275 after 1200 frames, and 0.025 again
            // after two misses. The 4 is the number of decimal places compared.
            Assert.Equal(0.025f, first, 4);
            p.Wait(1200);
            Assert.Equal(0.0275f, speed(), 4);
            miss();
            miss();
            Assert.Equal(0.025f, speed(), 4);
        } finally {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void theBonusHeartRestoresAHeart() {
        play();
        miss();
        var bonus = find("bonus");
        // The bonus stays hidden after one miss and shows after the second.
        Assert.False(bonus.GetComponent<Renderer>().enabled);
        miss();
        Assert.True(bonus.GetComponent<Renderer>().enabled);
        Assert.Equal(1, dataManager.Data.HeartAppear);
        // The bonus is clicked once it is within 3.2 of the centre.
        waitFor(() => Math.Abs(x(bonus)) < 3.2f);
        p.Click("bonus");
        // 6 − 2 + 1 = 5 hearts, so life4 shows again. The bonus collider is then switched off.
        Assert.Equal(5, dataManager.Heart);
        Assert.True(shown("life4"));
        Assert.Equal(1, dataManager.Data.HeartGet);
        Assert.False(bonus.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void combosOfTenAndFiftyStartTheFevers() {
        play();
        for (int i = 0; i < 9; i++) hit();
        // find returns null for fever10 until the combo reaches 10.
        Assert.Null(find("fever10"));
        hit();
        Assert.Equal(10, dataManager.Combo);
        Assert.NotNull(find("fever10"));
        Assert.Equal("blow_start", state("blow"));
        // blow1 and blow2 show the combo as digits: 1 and 0 at a combo of 10, then 5 in blow1 at
        // 50.
        Assert.Equal("n1", state("blow1"));
        Assert.Equal("n0", state("blow2"));
        Assert.False(shown("fever50"));
        for (int i = 0; i < 40; i++) hit();
        Assert.Equal(50, dataManager.Combo);
        Assert.True(shown("fever50"));
        Assert.True(shown("comment"));
        Assert.Equal("n5", state("blow1"));
    }

    [Fact]
    public void pauseResumesRetriesAndLeaves() {
        play();
        hit();
        p.Click("pause");
        p.Wait(1);
        Assert.NotNull(find("pause_resume"));
        // While paused, gameBg.Play is false and scrollA does not move for 30 frames.
        Assert.False(gameBg.Play);
        float a = x(find("scrollA"));
        p.Wait(30);
        Assert.Equal(a, x(find("scrollA")));
        p.Click("pause_resume");
        Assert.Null(find("pause_resume"));
        // Resume shows the return count-in, and play goes on within 200 frames.
        Assert.NotNull(find("return"));
        waitFor(() => gameBg.Play, 200);
        p.Wait(1);
        Assert.True(x(find("scrollA")) > a);

        p.Click("pause");
        p.Wait(1);
        p.Click("pause_retry");
        // Retry clears the score and puts scrollA back at −9.6, compared to 3 places. The first
        // hit after that again scores 7.
        Assert.Equal(0, dataManager.Score);
        Assert.Equal(-9.6f, x(find("scrollA")), 3);
        waitFor(() => gameBg.Play, 200);
        hit();
        Assert.Equal(7, dataManager.Score);

        p.Click("pause");
        p.Wait(1);
        p.Click("pause_title");
        waitFor(() => SceneManager.loadedScene == "title", 100);
    }

    [Fact]
    public void sixMissesEndTheGameAndSaveItsResult() {
        // edit_abnormal counts as a play of the PlayCountH kind.
        play("edit_abnormal");
        hit();
        // One hit followed by six misses uses up all six hearts.
        for (int i = 0; i < 6; i++) miss();
        waitFor(() => SceneManager.loadedScene == "result", 500);
        var d = dataManager.Data;
        Assert.Equal(1, d.PlayCount);
        Assert.Equal(1, d.PlayCountH);
        Assert.Equal(6, d.MissCount);
        // the pieces whose counts were reached: plays, hard plays, misses
        Assert.True(d.cg00_s00 && d.cg00_s02 && d.cg00_s21 && d.cg01_s11);
        Assert.False(d.cg00_s01 || d.cg01_s00 || d.cg01_s21);
        // The result is written to global.xml in saveDir, which playerTest set as
        // Application.persistentDataPath.
        Assert.Contains("<PlayCountH>1</PlayCountH>", File.ReadAllText(Path.Combine(saveDir, "global.xml")));
    }

    [Fact]
    public void resultKeepsBestRecordsAndAddsTotals() {
        dataManager.Data = new SaveData { BestPoint = 100, BestJump = 5, BestCombo = 9, BestMiss = 2, MissCount = 10, TotalPoint = 1000 };
        // Clear resets the per-play update flags, as the last assert shows, but keeps the Data set
        // above.
        dataManager.Clear();
        dataManager.Score = 100;
        dataManager.EvalPerfect = 3;
        dataManager.EvalGreat = 2;
        dataManager.EvalGood = 1;
        dataManager.EvalMiss = 1;
        // One addCombo followed by clearCombo leaves ComboMax at 1, below BestCombo 9.
        dataManager.addCombo();
        dataManager.clearCombo();
        Assert.Equal(1, dataManager.ComboMax);
        dataManager.result(false);
        var d = dataManager.Data;
        // a record falls only when beaten, not when matched
        Assert.False(dataManager.updateBestPoint);
        // A score of 100 only matches BestPoint 100, so the record is not updated.
        Assert.Equal(100, d.BestPoint);
        Assert.True(dataManager.updateBestJump);
        // Jumps are perfect + great + good = 3 + 2 + 1 = 6, which beats BestJump 5 and takes
        // TotalJump from 0 to 6.
        Assert.Equal(6, d.BestJump);
        // ComboMax 1 against 9, and one miss against BestMiss 2, give no update. Perfect, great
        // and good beat their bests, which start at 0.
        Assert.False(dataManager.updateBestCombo || dataManager.updateBestMiss);
        Assert.True(dataManager.updateBestPerfect && dataManager.updateBestGreat && dataManager.updateBestGood);
        // result(false) counts the play in PlayCountH, not in PlayCountN.
        Assert.Equal((1, 0, 1), (d.PlayCount, d.PlayCountN, d.PlayCountH));
        // MissCount becomes 10 + 1 = 11 and TotalPoint becomes 1000 + 100 = 1100.
        Assert.Equal((11, 1100, 6), (d.MissCount, d.TotalPoint, d.TotalJump));
        dataManager.Clear();
        Assert.False(dataManager.updateBestJump);
    }
}
