/*
 * Checks the ways into play: the logo handing over to the title, the title's mode menu and other
 * buttons, and an edit scene that goes straight into the game. It also checks a save that is
 * written on one start and read back on the next.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class startTest : playerTest {
    [Fact]
    public void logoLeadsToTheTitle() {
        start("logo");
        // After 200 the logo is still up, and loads then waits for the title.
        p.Wait(200);
        Assert.Equal("logo", SceneManager.loadedScene);
        loads("title");
    }

    [Fact]
    public void modeSelectStartsTheGameOnItsFolder() {
        foreach (var (button, folder) in new[] { ("button7", "edit_normal"), ("button8", "edit_abnormal") }) {
            titleShown();
            p.Click("button1");
            // button1 swaps itself for the mode buttons and button6, and button6 swaps them back.
            p.Wait(1);
            Assert.Null(find("button1"));
            Assert.NotNull(find("button7"));
            p.Click("button6");
            p.Wait(1);
            Assert.NotNull(find("button1"));
            Assert.Null(find("button6"));
            p.Click("button1");
            p.Wait(1);
            p.Click(button);
            loads("game");
            Assert.Equal(folder, dataManager.scrollFolder);
        }
    }

    [Fact]
    public void menuButtonsLoadTheirScenes() {
        foreach (var (button, scene) in new[] { ("button2", "ranking"), ("button3", "help"), ("button4", "config"), ("button5", "gallery"), ("button_debug", "debug") }) {
            titleShown();
            p.Click(button);
            loads(scene);
        }
    }

    [Fact]
    public void editSceneStartsTheGameOnItsFolder() {
        start("edit_abnormal");
        p.Wait(1);
        Assert.Equal("game", SceneManager.loadedScene);
        Assert.Equal("edit_abnormal", dataManager.scrollFolder);
        p.Wait(1);
        Assert.NotNull(find("button07"));
        Assert.Null(find("button08"));
    }

    [Fact]
    public void theNextStartLoadsTheSaveAndTheConditions() {
        start("title");
        p.Wait(1);
        var file = Path.Combine(saveDir, "global.xml");
        Assert.True(File.Exists(file));
        // A first start writes PlayCount 0, and changing it to 7 proves the second start read this
        // file. If the text differs, Replace changes nothing and the check on 7 fails.
        File.WriteAllText(file, File.ReadAllText(file).Replace("<PlayCount>0</PlayCount>", "<PlayCount>7</PlayCount>"));
        start("title");
        p.Wait(1);
        Assert.True(dataManager.loaded);
        Assert.Equal(7, dataManager.Data.PlayCount);
        Assert.Equal(3, dataManager.gData.condition00_10);
        Assert.Equal(50, dataManager.gData.count00_10);
        Assert.Equal(17, dataManager.gData.condition01_22);
        Assert.Equal(1, dataManager.gData.count01_22);
    }
}
