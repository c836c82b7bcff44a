/*
 * Tests single game components without a full scene. hold builds a scene of one object named
 * holder, with a SpriteRenderer, Animator children and the component under test, then loads it and
 * runs one frame. Each test calls the component directly and reads the result from the children's
 * Animator states or from the holder's sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class componentTest {
    // a scene of one object holding T, with the given children, started
    static T hold<T>(params string[] children) where T : MonoBehaviour, new() {
        // Every scene name maps to the same builder, so the name passed to LoadScene only labels
        // the scene. The component is added last, after its children exist.
        SceneManager.scenes = n => () => {
            var o = new GameObject("holder");
            o.AddComponent<SpriteRenderer>();
            foreach (var c in children) {
                var child = new GameObject(c);
                child.transform.SetParent(o.transform);
                child.AddComponent<Animator>();
            }
            o.AddComponent<T>();
        };
        SceneManager.LoadScene("components");
        PlayerLoop.Frame();
        return GameObject.Find("holder").GetComponent<T>();
    }

    static string states() {
        var s = "";
        // Children are read in sibling order, so the states come out in the order a, b, c, d,
        // separated by single spaces.
        foreach (Transform c in GameObject.Find("holder").transform) s += c.GetComponent<Animator>().state + " ";
        return s.Trim();
    }

    [Fact]
    public void dispValueShowsIntegersAndDecimals() {
        var d = hold<disp_value>("a", "b", "c", "d");
        d.disp(42);
        // 42 fills the last two of the four digits, and the places before it pad with n0.
        Assert.Equal("n0 n0 n4 n2", states());
        d.disp(123456);
        // A value wider than four digits shows as 9999.
        Assert.Equal("n9 n9 n9 n9", states());
        d.disp(-5);
        // A negative value shows as zeros.
        Assert.Equal("n0 n0 n0 n0", states());
        d.disp(1.5f);
        // np takes one digit place, and the decimals fill the places after it: 1.5 gives 1, point,
        // 5 and a trailing 0.
        Assert.Equal("n1 np n5 n0", states());
        // a shorter value pads with zeros, whatever was shown before
        d.disp(9.75f);
        d.disp(0.5f);
        Assert.Equal("n0 np n5 n0", states());
    }

    [Fact]
    public void setTextureTakesTheSpriteOfTheButtonType() {
        var b = hold<GameButtonStatus>();
        var names = new Dictionary<GameButtonStatus.ButtonType, string> {
            { GameButtonStatus.ButtonType.None, "button_single@2x" }, { GameButtonStatus.ButtonType.Up, "button_above@2x" },
            { GameButtonStatus.ButtonType.Down, "button_below@2x" }, { GameButtonStatus.ButtonType.Left, "button_left@2x" },
            { GameButtonStatus.ButtonType.Right, "button_right@2x" },
        };
        // Each of the five types must yield its own texture name and a sprite rect 128 pixels
        // wide.
        foreach (var t in names) {
            b.Type = t.Key;
            b.SetTexture();
            var s = b.GetComponent<SpriteRenderer>().sprite;
            Assert.Equal(t.Value, s.texture.name);
            Assert.Equal(128, s.rect.width);
        }
    }

    [Fact]
    public void compareByIndexOrdersSiblingsWithNullsFirst() {
        // galleryCondition only supplies a holder here; what matters is the children a, b and c in
        // that sibling order.
        hold<galleryCondition>("a", "b", "c");
        var list = new List<GameObject> { GameObject.Find("c"), null, GameObject.Find("a"), GameObject.Find("b") };
        // Used as a Comparison, CompareByIndex sorts the shuffled siblings back into sibling order
        // and puts the null entry first.
        list.Sort(editManager.CompareByIndex);
        Assert.Equal(new[] { null, "a", "b", "c" }, list.ConvertAll(o => o?.name));
    }
}
