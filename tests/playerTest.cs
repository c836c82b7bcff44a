using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// the engine stand-in is one static world: tests take turns
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// a start of the player as a fresh process: the game's static fields as at launch, a save folder of the test's own
public abstract class playerTest : IDisposable {
    protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "moejump-" + Guid.NewGuid().ToString("N"));
    protected player p;

    protected playerTest() {
        Application.persistentDataPath = saveDir;
    }

    // the game's static fields as they stand at launch
    static readonly List<(FieldInfo, object)> launch = new List<(FieldInfo, object)>();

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
        foreach (var (f, v) in launch) f.SetValue(null, v);
        return p = new player(scene);
    }

    // runs frames until the condition holds; fails past the limit
    protected void waitFor(Func<bool> condition, int limit = 2000) {
        for (int i = 0; !condition(); i++) {
            Assert.True(i < limit, "waited " + limit + " frames");
            p.Wait(1);
        }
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
