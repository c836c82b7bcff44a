/*
 * Drives the config and help scenes through the player. The setting toggles are checked on screen
 * and then again after a fresh start, which restores every static field to its launch value but
 * keeps the save folder. The mail and banner buttons are checked by the OpenURL line they write to
 * standard output.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class configTest : playerTest {
    [Fact]
    public void configTogglesAreSavedForTheNextStart() {
        titleShown();
        p.Click("button4");
        loads("config");
        faded();
        // On a first launch bgm and se are on and the energy bar sits on the left.
        Assert.Equal(("bgm_on", "se_on", "energy_l"), (state("bgm_base"), state("se_base"), state("energy_base")));
        p.Click("bgm_set");
        p.Click("se_set");
        p.Click("energy_set");
        Assert.Equal(("bgm_off", "bgm_icon_off"), (state("bgm_base"), state("bgm_icon")));
        // The mute takes effect at once on the scene's bgm source.
        Assert.True(find("bgm").GetComponent<AudioSource>().mute);
        Assert.Equal(("se_off", "se_icon_off"), (state("se_base"), state("se_icon")));
        Assert.Equal(("energy_r", "energy_icon_r"), (state("energy_base"), state("energy_icon")));
        p.Click("back");
        loads("title");
        // The extra frame lets the title run once before the restart below.
        p.Wait(1);

        // start restores the launch values of all static fields, so the settings checked below can
        // only come back from the files in saveDir, which stays the same for this test instance.
        start("title");
        p.Wait(1);
        Assert.True(find("bgm").GetComponent<AudioSource>().mute);
        Assert.True(find("SE").GetComponent<AudioSource>().mute);
        Assert.False(dataManager.energyLeft);
        // with the energy bar on the right the scrolls run right to left
        play();
        Assert.Equal(-1f, gameManager.energy_dir);
        // The bar moves from x −2.35, where sceneTable puts it, to the mirrored 2.35.
        Assert.Equal(2.35f, x(find("bar")));
        float a = x(find("scrollA"));
        p.Wait(10);
        // The scroll's x falls here, the reverse of the rightward motion that gameTest sees with
        // the bar on the left.
        Assert.True(x(find("scrollA")) < a);
        var b = find("button01");
        // Buttons now come in from the right, so the tap waits until x falls to within 0.05 of the
        // centre.
        waitFor(() => x(b) <= 0.05f);
        p.Tap();
        Assert.Equal(1, dataManager.EvalPerfect);
    }

    [Fact]
    public void mailAndBannerOpenTheirAddresses() {
        start("config");
        faded();
        // The subject and body are percent-escaped with Uri.EscapeDataString, and output captures
        // what the click writes to Console.
        Assert.Contains("OpenURL: mailto:sample@sample.com?subject=" + Uri.EscapeDataString("件名を入力") + "&body=" + Uri.EscapeDataString("本文を入力"), output(() => p.Click("mail")));
        Assert.Contains("OpenURL: " + sceneTable.storeURL, output(() => p.Click("banner")));
    }

    [Fact]
    public void helpPagesByArrowsAndFlicks() {
        start("help");
        faded();
        // The first page shows only the right arrow.
        Assert.Equal((false, true), (shown("arrow_l"), shown("arrow_r")));
        // A right flick on the first page goes nowhere, so x stays at 0.
        p.Flick("right");
        p.Wait(30);
        Assert.Equal(0f, x(find("help")));
        p.Click("arrow_r");
        p.Wait(30);
        // Pages lie 6.4 apart. The third argument of Assert.Equal is the number of decimal places
        // compared.
        Assert.Equal(-6.4f, x(find("help")), 3);
        Assert.Equal((true, true), (shown("arrow_l"), shown("arrow_r")));
        // A left flick turns the page forward, just as arrow_r does.
        p.Flick("left");
        p.Wait(30);
        Assert.Equal(-12.8f, x(find("help")), 3);
        Assert.Equal((true, false), (shown("arrow_l"), shown("arrow_r")));
        p.Click("arrow_r");
        p.Wait(30);
        // On the last page arrow_r is hidden, and clicking it leaves the page where it is.
        Assert.Equal(-12.8f, x(find("help")), 3);
        p.Flick("right");
        p.Wait(30);
        Assert.Equal(-6.4f, x(find("help")), 3);
        p.Click("arrow_l");
        p.Wait(30);
        Assert.Equal(0f, x(find("help")), 3);
        p.Click("back");
        loads("title");
    }
}
