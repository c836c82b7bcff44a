/*
 * Checks how gallery pieces unlock. This is tested first on dataManager alone, then in the gallery
 * scene's condition dialog and full-screen view, and then in the debug scene, which toggles pieces
 * and resets data. open loads a scene with the given save data in place before its fade-in ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class galleryTest : playerTest {
    // the scene, started with this save data
    void open(string scene, SaveData data) {
        // start restores the launch value of every static field, so Data has to be set after it.
        start(scene);
        dataManager.Data = data;
        faded();
    }

    [Fact]
    public void aPieceUnlocksAtItsCountAndStays() {
        dataManager.Data = new SaveData { BestPoint = 49 };
        // No scene is started here: loadG and galleryReveal work directly on the static data.
        dataManager.loadG();
        dataManager.galleryReveal();
        // best point 50 unlocks cg00_s10; one play unlocks cg00_s00
        Assert.False(dataManager.cg00_s10);
        Assert.False(dataManager.cg00_s00);
        dataManager.Data.BestPoint = 50;
        dataManager.Data.PlayCount = 1;
        dataManager.galleryReveal();
        Assert.True(dataManager.cg00_s10 && dataManager.cg00_s00);
        // One play and a best point of 50 unlock no piece of picture 01.
        Assert.False(dataManager.cg01_s00);
        // dataReset does not lock the piece again, so cg00_s10 is still true after the next
        // reveal.
        dataManager.dataReset();
        dataManager.galleryReveal();
        Assert.True(dataManager.cg00_s10);
    }

    [Fact]
    public void aLockedPieceOpensItsCondition() {
        open("gallery", new SaveData { BestPoint = 37, cg00_s00 = true });
        // The piece that is already unlocked is gone from the grid, and the dialog cannot be found
        // until a locked piece is clicked.
        Assert.Null(find("cg00_s00"));
        Assert.Null(find("dialog"));
        p.Click("cg00_s10");
        p.Wait(10);
        Assert.NotNull(find("dialog"));
        var row = find("condition").GetComponent<SpriteRenderer>().sprite;
        // The condition sprite is a single 64-pixel row at y = 18·64 − 4·64 = 1152 − 256 = 896.
        Assert.Equal(18 * 64 - 4 * 64, row.rect.y);
        Assert.Equal(64, row.rect.height);
        Assert.Equal(new[] { false, false, true, true }, new[] { 0, 1, 2, 3 }.Select(i => shown("panel_no0" + i)));
        // The best point of 37 shows as n3 n7 in the last two panel digits, with the first two
        // hidden. The count digits show 50, the count at which cg00_s10 unlocks in the first test.
        Assert.Equal(("n3", "n7"), (state("panel_no02"), state("panel_no03")));
        Assert.Equal(("n5", "n0"), (state("count_no02"), state("count_no03")));
        // back is gone while the dialog is open, and it returns once the dialog is clicked away.
        Assert.Null(find("back"));
        p.Click("dialog");
        p.Wait(10);
        Assert.Null(find("dialog"));
        Assert.NotNull(find("back"));
    }

    [Fact]
    public void aCompletePictureOpensFullScreen() {
        var d = new SaveData();
        // Reflection sets every SaveData field whose name starts with cg01, which unlocks all
        // pieces of picture 01.
        foreach (var f in typeof(SaveData).GetFields().Where(f => f.Name.StartsWith("cg01"))) f.SetValue(d, true);
        open("gallery", d);
        Assert.NotNull(find("cg01_comp"));
        Assert.Null(find("cg01_grid"));
        Assert.Null(find("cg00_comp"));
        // Picture 00 has no piece unlocked, so it shows no _comp and its collider is off.
        Assert.False(find("cg00").GetComponent<BoxCollider2D>().enabled);
        p.Click("cg01");
        p.Wait(30);
        Assert.Null(find("back"));
        // Clicking the complete picture raises view01 to full alpha and hides back. The tap below
        // fades it to 0 again.
        Assert.Equal(1f, find("view01").GetComponent<Renderer>().material.color.a);
        p.Tap();
        p.Wait(30);
        Assert.Equal(0f, find("view01").GetComponent<Renderer>().material.color.a);
        p.Click("back");
        loads("title");
    }

    [Fact]
    public void debugTogglesResetsAndTheTitleSaves() {
        titleShown();
        p.Click("button_debug");
        loads("debug");
        p.Wait(1);
        // A locked piece shows its cover. In debug, a click unlocks the piece and hides its cover.
        Assert.True(shown("cg00_s11"));
        p.Click("cg00_s11");
        Assert.False(shown("cg00_s11"));
        Assert.True(dataManager.cg00_s11);
        p.Click("cg01_s02");
        // A second click locks the piece again.
        p.Click("cg01_s02");
        Assert.False(dataManager.cg01_s02);
        dataManager.Data.BestPoint = 99;
        dataManager.Data.PlayCount = 3;
        p.Click("data_reset");
        // data_reset zeroes BestPoint and PlayCount but, as checked below, leaves the unlocked
        // pieces as they were.
        Assert.Equal((0, 0), (dataManager.Data.BestPoint, dataManager.Data.PlayCount));
        p.Click("back");
        loads("title");
        p.Wait(1);
        // The restart restores the launch values of the static fields, so the pieces checked below
        // were read back from a save written by the time the title had run one frame.
        start("title");
        p.Wait(1);
        Assert.True(dataManager.Data.cg00_s11);
        Assert.False(dataManager.Data.cg01_s02);
    }
}
