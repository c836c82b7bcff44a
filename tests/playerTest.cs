using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// the engine stand-in is one static world: tests take turns
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// a start of the player as a fresh process: the game's static fields as at launch, a save folder of the test's own
public abstract class playerTest : IDisposable {
    /// <summary>
    /// Each test gets a folder of its own, which Dispose deletes.
    /// </summary>
    protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "moejump-" + Guid.NewGuid().ToString("N"));
    protected player p;

    protected playerTest() {
        // Set before any start, so every save of the test lands in saveDir.
        Application.persistentDataPath = saveDir;
    }

    // the game's static fields as they stand at launch
    static readonly List<(FieldInfo, object)> launch = new List<(FieldInfo, object)>();

    /// <summary>
    /// Runs once per process. Each type's static constructor is forced first, so the captured
    /// values are the launch ones, not defaults. Open generic types are skipped because their
    /// constructors cannot be run, and consts and readonly fields are left alone.
    /// </summary>
    static playerTest() {
        foreach (var t in typeof(dataManager).Assembly.GetTypes()) {
            if (t.ContainsGenericParameters) continue;
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
                if (!f.IsLiteral && !f.IsInitOnly) launch.Add((f, f.GetValue(null)));
            }
        }
    }

    protected player start(string scene) {
        // A reference field gets the same object back, so changes made inside that object are not
        // undone.
        foreach (var (f, v) in launch) f.SetValue(null, v);
        return p = new player(scene);
    }

    // runs frames until the condition holds; fails past the limit
    protected void waitFor(Func<bool> condition, int limit = 2000) {
        // The condition is checked before each frame. Once the limit is reached the test fails
        // instead of running on.
        for (int i = 0; !condition(); i++) {
            Assert.True(i < limit, "waited " + limit + " frames");
            p.Wait(1);
        }
    }

    protected void loads(string scene) { waitFor(() => SceneManager.loadedScene == scene, 200); }

    // the scene's fade-in is over
    protected void faded() { waitFor(() => find("transition") == null); }

    // the title's menu, after its fade-in
    protected void titleShown() {
        start("title");
        faded();
        p.Wait(1);
    }

    // from an edit scene into the game, through the count-in
    protected void play(string folder = "edit_normal") {
        start(folder);
        waitFor(() => find("return") != null);
        waitFor(() => gameBg.Play);
    }

    protected static GameObject[] buttons() {
        // Only scroll buttons have eight-letter names such as button01. The title's button1 to
        // button8 are seven letters long.
        return SceneManager.objects.Where(o => o.name.Length == 8 && o.name.StartsWith("button")).ToArray();
    }

    protected static float x(GameObject o) { return o.transform.position.x; }
    protected static string state(string name) { return find(name).GetComponent<Animator>().state; }
    protected static bool shown(string name) { return find(name).GetComponent<Renderer>().enabled; }

    // the next button to reach the centre
    protected static GameObject next() {
        // Shown buttons between -6 and -0.3, nearest the centre first. First throws if there are
        // none.
        return buttons().Where(b => b.GetComponent<Renderer>().enabled && x(b) < -0.3f && x(b) > -6).OrderBy(b => -x(b)).First();
    }

    // the gesture that the button asks for, released when it stands at about `at`
    protected void hit(float at = -0.05f) {
        var b = next();
        waitFor(() => x(b) >= at);
        switch (b.GetComponent<Animator>().state) {
            case "tap": p.Tap(); break;
            case "flick_u": p.Flick("up"); break;
            case "flick_d": p.Flick("down"); break;
            case "flick_l": p.Flick("left"); break;
            case "flick_r": p.Flick("right"); break;
        }
    }

    // a tap with no button in reach (none unhit within 1.1 of the centre), once the last miss is over
    protected void miss() {
        int heart = dataManager.Heart;
        // A null state counts as not gray. Shrunken or hidden buttons cannot be hit, so only a
        // shown full-size button within 1.1 of the centre blocks the miss.
        waitFor(() => buttons().All(b => !b.GetComponent<Animator>().state?.EndsWith("_gray") ?? true)
            && buttons().All(b => !b.GetComponent<Renderer>().enabled || b.transform.localScale.x != 1 || Math.Abs(x(b)) > 1.1f));
        p.Tap();
        // Each miss costs exactly one heart.
        Assert.Equal(heart - 1, dataManager.Heart);
    }

    protected static GameObject find(string name) { return GameObject.Find(name); }

    // what a call writes to standard output
    protected static string output(Action a) {
        var old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try { a(); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    public void Dispose() {
        if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
    }
}
