// Stand-in for the Unity engine: input, resources, the application, scenes and the frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace UnityEngine {

public class TextAsset : Object {
    public string text;
}

public class Texture2D : Object {
    public int width, height;

    // the size of a PNG stands in its header
    internal static Texture2D read(string file) {
        var b = File.ReadAllBytes(file);
        return new Texture2D {
            name = Path.GetFileNameWithoutExtension(file),
            width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19],
            height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23],
        };
    }
}

public class Sprite : Object {
    public Texture2D texture;
    public Rect rect;

    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
        // The pivot is ignored here, while Unity's Sprite keeps it.
        return new Sprite { texture = texture, rect = rect, name = texture.name };
    }
}

// the game's Resources folder, copied beside the build output
public static class Resources {
    public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

    public static Object Load(string path) {
        var f = Path.Combine(root, path);
        // Finds only .txt and .png files, while Unity loads text assets from other extensions as
        // well.
        if (File.Exists(f + ".txt")) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f + ".txt") };
        if (File.Exists(f + ".png")) return Texture2D.read(f + ".png");
        return null;
    }

    public static T Load<T>(string path) where T : Object { return Load(path) as T; }

    /// <summary>
    /// Does nothing here; Unity frees unreferenced assets.
    /// </summary>
    public static void UnloadUnusedAssets() { }
}

// the mouse, fed by the player or a test before each frame
public static class Input {
    static Vector3 nextPosition;
    static bool held, wasHeld, down, up;

    public static Vector3 mousePosition { get; private set; }

    public static void Feed(Vector3 position, bool pressed) {
        nextPosition = position;
        held = pressed;
    }

    internal static void nextFrame() {
        down = held && !wasHeld;
        up = !held && wasHeld;
        wasHeld = held;
        mousePosition = nextPosition;
    }

    /// <summary>
    /// Only button 0 is tracked; other buttons always read false, unlike Unity.
    /// </summary>
    public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
    public static bool GetMouseButton(int button) { return button == 0 && held; }
    public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
}

public static class Application {
    public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MoeJump");

    public static string loadedLevelName { get { return SceneManagement.SceneManager.loadedScene; } }

    // takes effect after the current frame
    public static void LoadLevel(string name) { SceneManagement.SceneManager.pending = name; }

    // no browser here
    public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
}

public static class Debug {
    public static void Log(object message) { Console.WriteLine(message); }
}

public static class WWW {
    public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
}

[AttributeUsage(AttributeTargets.Field)]
public class TooltipAttribute : Attribute {
    public TooltipAttribute(string tooltip) { }
}

[AttributeUsage(AttributeTargets.Field)]
public class RangeAttribute : Attribute {
    public RangeAttribute(float min, float max) { }
}

[AttributeUsage(AttributeTargets.Class)]
public class ExecuteInEditModeAttribute : Attribute {
}

// the frame loop of Unity's player
public static class PlayerLoop {
    public static void Frame() {
        Input.nextFrame();
        var list = SceneManagement.SceneManager.behaviours;
        // Only Start and Update are called; Unity's loop also runs FixedUpdate, LateUpdate and
        // OnEnable.
        for (int i = 0; i < list.Count; i++) start(list[i]);
        for (int i = 0; i < list.Count; i++) {
            if (runs(list[i])) {
                start(list[i]);
                list[i].call("Update");
            }
        }
        var next = SceneManagement.SceneManager.pending;
        if (next != null) {
            SceneManagement.SceneManager.pending = null;
            SceneManagement.SceneManager.LoadScene(next);
        }
    }

    static bool runs(MonoBehaviour b) { return b.enabled && b.gameObject.activeInHierarchy; }

    static void start(MonoBehaviour b) {
        if (b.started || !runs(b)) return;
        b.started = true;
        b.call("Start");
    }
}
}

namespace UnityEngine.SceneManagement {

public static class SceneManager {
    public static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static string pending;

    // the scene table: the builder of each scene's objects, null for a name it lacks
    public static Func<string, Action> scenes = name => null;

    public static string loadedScene { get; private set; }

    public static bool LoadScene(string name) {
        var build = scenes(name);
        if (build == null) {
            Console.WriteLine("no scene: " + name);
            return false;
        }
        // Objects are dropped without OnDestroy or OnDisable, which Unity calls when a scene
        // unloads.
        objects.Clear();
        behaviours.Clear();
        pending = null;
        loadedScene = name;
        build();
        return true;
    }
}
}
