// Stand-in for Unity's player: loads the first scene, runs the frames and takes typed commands.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class player {
    static readonly Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
    Vector3 mouse = centre;

    public player(string scene = "logo") {
        SceneManager.scenes = sceneTable.get;
        Input.Feed(centre, false);
        SceneManager.LoadScene(scene);
    }

    public static void Main(string[] args) {
        var p = new player(args.Length > 0 ? args[0] : "logo");
        string line;
        while ((line = Console.ReadLine()) != null) {
            if (line.Trim() == "quit") break;
            try {
                var said = p.Run(line);
                if (said != null) Console.WriteLine(said);
            } catch (Exception e) {
                Console.WriteLine(e);
            }
        }
    }

    // one typed command; what it has to say, or null
    public string Run(string line) {
        var w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return null;
        switch (w[0]) {
            case "wait":
                int n;
                if (w.Length == 2 && int.TryParse(w[1], out n)) { Wait(n); return null; }
                break;
            case "click":
                if (w.Length == 2) return Click(w[1]);
                break;
            case "tap":
                Tap();
                return null;
            case "flick":
                if (w.Length == 2) return Flick(w[1]);
                break;
            case "look":
                return Look();
        }
        return "unknown command: " + line.Trim();
    }

    void frame(Vector3 at, bool pressed) {
        mouse = at;
        Input.Feed(at, pressed);
        PlayerLoop.Frame();
    }

    public void Wait(int frames) {
        for (int i = 0; i < frames; i++) frame(mouse, false);
    }

    // press over the object in one frame, release in the next
    public string Click(string name) {
        var o = GameObject.Find(name);
        if (o == null) return "no object: " + name;
        var at = Camera.main.WorldToScreenPoint(o.transform.position);
        at.z = 0;
        frame(at, true);
        frame(at, false);
        return null;
    }

    public void Tap() {
        frame(centre, true);
        frame(centre, false);
    }

    public string Flick(string direction) {
        Vector3 d;
        switch (direction) {
            case "up": d = new Vector3(0, 100, 0); break;
            case "down": d = new Vector3(0, -100, 0); break;
            case "left": d = new Vector3(-100, 0, 0); break;
            case "right": d = new Vector3(100, 0, 0); break;
            default: return "no direction: " + direction;
        }
        frame(centre, true);
        frame(centre + d, true);
        frame(centre + d, false);
        return null;
    }

    // the loaded scene and its active objects
    public string Look() {
        var s = new StringBuilder(SceneManager.loadedScene);
        foreach (var o in SceneManager.objects) {
            if (!o.activeInHierarchy) continue;
            var r = o.GetComponent<Renderer>();
            var a = o.GetComponent<Animator>();
            s.Append('\n').Append(o.name).Append(' ').Append(o.transform.position);
            if (r != null) s.Append(r.enabled ? " shown" : " hidden");
            if (a != null && a.state != null) s.Append(' ').Append(a.state);
        }
        return s.ToString();
    }
}
