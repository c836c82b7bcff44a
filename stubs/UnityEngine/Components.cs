// Stand-in for the Unity engine: renderers, animators, sound, particles, 2D colliders and the camera.
using UnityEngine.SceneManagement;

namespace UnityEngine {

public class Material : Object {
    public Color color = new Color(1, 1, 1, 1);
}

public class Renderer : Component {
    public bool enabled = true;
    public Material material = new Material();
}

public class SpriteRenderer : Renderer {
    public Sprite sprite;
}

public class Animator : Behaviour {
    public float speed = 1f;

    // the state last played, kept for the player and the tests
    public string state { get; private set; }

    public void Play(string stateName) { state = stateName; }
    public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
}

public class AudioClip : Object {
}

// there is no sound device here
public class AudioSource : Behaviour {
    public bool mute;
    public AudioClip clip;

    public void PlayOneShot(AudioClip c) { }
}

public class ParticleSystem : Component {
    public uint randomSeed;
    public float emissionRate;
    public Color startColor;
    public bool isPlaying { get; private set; }

    public void Play() { isPlaying = true; }
}

public class Collider2D : Behaviour {
    /// <summary>
    /// Never hits here; Unity's Collider2D tests the point against its real shape.
    /// </summary>
    public virtual bool OverlapPoint(Vector2 p) { return false; }
}

public class BoxCollider2D : Collider2D {
    public Vector2 size = new Vector2(1, 1);

    /// <summary>
    /// Ignores rotation and offset, unlike Unity's BoxCollider2D.
    /// </summary>
    public override bool OverlapPoint(Vector2 p) {
        var c = transform.position;
        var s = transform.lossyScale;
        return System.Math.Abs(p.x - c.x) <= System.Math.Abs(size.x * s.x) / 2
            && System.Math.Abs(p.y - c.y) <= System.Math.Abs(size.y * s.y) / 2;
    }
}

public static class Physics2D {
    // an enabled collider of an active object whose box holds the point
    public static Collider2D OverlapPoint(Vector2 point) {
        foreach (var o in SceneManager.objects) {
            if (!o.activeInHierarchy) continue;
            foreach (var c in o.GetComponents<Collider2D>()) {
                if (c.enabled && c.OverlapPoint(point)) return c;
            }
        }
        return null;
    }
}

public static class Screen {
    /// <summary>
    /// Fixed here; Unity reports the current screen size.
    /// </summary>
    public static int width { get { return 640; } }
    public static int height { get { return 1136; } }
}

// an orthographic camera
public class Camera : Behaviour {
    public float orthographicSize = 5f;
    public Rect rect = new Rect(0, 0, 1, 1);

    /// <summary>
    /// Takes the first enabled camera of an active object with no tag check, while Unity's returns
    /// the enabled one tagged MainCamera.
    /// </summary>
    public static Camera main {
        get {
            foreach (var o in SceneManager.objects) {
                if (!o.activeInHierarchy) continue;
                var c = o.GetComponent<Camera>();
                if (c != null && c.enabled) return c;
            }
            return null;
        }
    }

    float pixelWidth { get { return rect.width * Screen.width; } }
    float pixelHeight { get { return rect.height * Screen.height; } }
    float halfWidth { get { return orthographicSize * pixelWidth / pixelHeight; } }

    public Vector3 ScreenToWorldPoint(Vector3 p) {
        var c = transform.position;
        float u = (p.x - rect.x * Screen.width) / pixelWidth * 2 - 1;
        float v = (p.y - rect.y * Screen.height) / pixelHeight * 2 - 1;
        return new Vector3(c.x + u * halfWidth, c.y + v * orthographicSize, c.z + p.z);
    }

    public Vector3 WorldToScreenPoint(Vector3 w) {
        var c = transform.position;
        float u = (w.x - c.x) / halfWidth;
        float v = (w.y - c.y) / orthographicSize;
        return new Vector3(rect.x * Screen.width + (u + 1) / 2 * pixelWidth, rect.y * Screen.height + (v + 1) / 2 * pixelHeight, w.z - c.z);
    }
}
}
