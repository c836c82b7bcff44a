using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class engineTest {
    /// <summary>
    /// The point that press starts from. Its moves are the same 100-pixel moves that player.Flick
    /// makes.
    /// </summary>
    static readonly Vector3 centre = new Vector3(320, 568, 0);

    tapManager scene() {
        SceneManager.scenes = n => () => new GameObject("tap_manager").AddComponent<tapManager>();
        SceneManager.LoadScene("input");
        return GameObject.Find("tap_manager").GetComponent<tapManager>();
    }

    // a press at the centre, held for some frames, released at the centre plus d
    static void press(Vector3 d, int held) {
        // held counts the press frame. held 1 presses and releases, which is two frames. Each
        // further frame of held is spent at the moved point.
        Input.Feed(centre, true);
        PlayerLoop.Frame();
        for (int i = 1; i < held; i++) {
            Input.Feed(centre + d, true);
            PlayerLoop.Frame();
        }
        Input.Feed(centre + d, false);
        PlayerLoop.Frame();
    }

    [Fact]
    public void tapManagerTellsTapsFromFlicks() {
        var t = scene();
        press(Vector3.zero, 1);
        Assert.True(t.tap);
        Assert.False(t.flickU || t.flickD || t.flickL || t.flickR);
        press(new Vector3(0, 100, 0), 2);
        // A flick needs at least one held frame at the moved point.
        Assert.True(t.flickU && !t.tap && !t.flickD);
        press(new Vector3(0, -100, 0), 2);
        Assert.True(t.flickD && !t.flickU);
        press(new Vector3(-100, 0, 0), 2);
        Assert.True(t.flickL && !t.flickR);
        press(new Vector3(100, 0, 0), 2);
        Assert.True(t.flickR && !t.flickL);
        // the frame after the release reports nothing
        PlayerLoop.Frame();
        Assert.False(t.action);
        // a press held EnableCount frames or more is no gesture
        press(Vector3.zero, t.EnableCount);
        Assert.False(t.action);
        press(Vector3.zero, t.EnableCount - 1);
        Assert.True(t.tap);
    }
}
