// Stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine {

public class Object {
    public string name;
}

public class GameObject : Object {
    readonly List<Component> components = new List<Component>();
    bool active = true;

    public Transform transform { get; }

    public GameObject(string name) {
        this.name = name;
        transform = new Transform();
        transform.attach(this);
        SceneManager.objects.Add(this);
    }

    public bool activeSelf { get { return active; } }

    public bool activeInHierarchy {
        get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    public void SetActive(bool value) {
        active = value;
        // Only Awake runs here; Unity also calls OnEnable and OnDisable.
        if (value) awakeAll(transform);
    }

    // Awake runs when a behaviour's object is first active
    static void awakeAll(Transform t) {
        if (!t.gameObject.activeInHierarchy) return;
        foreach (var c in t.gameObject.components) {
            if (c is MonoBehaviour m) m.awake();
        }
        foreach (Transform child in t) awakeAll(child);
    }

    /// <summary>
    /// Matches the whole name only; Unity's Find also accepts a path with slashes.
    /// </summary>
    public static GameObject Find(string name) {
        foreach (var o in SceneManager.objects) {
            if (o.name == name && o.activeInHierarchy) return o;
        }
        return null;
    }

    public T GetComponent<T>() where T : class {
        foreach (var c in components) {
            // The transform is not among the components, so GetComponent<Transform>() gives null,
            // unlike Unity.
            if (c is T t) return t;
        }
        return null;
    }

    public T[] GetComponents<T>() where T : class {
        var list = new List<T>();
        foreach (var c in components) {
            if (c is T t) list.Add(t);
        }
        return list.ToArray();
    }

    public T AddComponent<T>() where T : Component, new() {
        var c = new T();
        c.attach(this);
        components.Add(c);
        if (c is MonoBehaviour m) {
            // Unity's serializer fills public fields of [Serializable] classes
            foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                if (f.FieldType.IsClass && f.FieldType.IsDefined(typeof(SerializableAttribute), false)
                    && f.FieldType.GetConstructor(Type.EmptyTypes) != null && !typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) == null) {
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
            SceneManager.behaviours.Add(m);
            if (activeInHierarchy) m.awake();
        }
        return c;
    }
}

public class Component : Object {
    GameObject owner;

    internal void attach(GameObject o) {
        owner = o;
        name = o.name;
    }

    public GameObject gameObject { get { return owner; } }
    public Transform transform { get { return owner.transform; } }
    public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
    public T[] GetComponents<T>() where T : class { return owner.GetComponents<T>(); }
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    bool awoken;
    internal bool started;

    static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

    internal void call(string method) {
        var key = (GetType(), method);
        if (!methods.TryGetValue(key, out var m)) {
            m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            methods[key] = m;
        }
        try {
            m?.Invoke(this, null);
        } catch (TargetInvocationException e) {
            // Rethrows the callback's exception to the caller, where Unity would log it and go on.
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }

    internal void awake() {
        if (awoken) return;
        awoken = true;
        call("Awake");
    }
}

public class Transform : Component, IEnumerable {
    readonly List<Transform> children = new List<Transform>();
    public Transform parent { get; private set; }
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Vector3 eulerAngles;

    public Vector3 position {
        get { return parent == null ? localPosition : parent.position + localPosition; }
        // Adds positions only, ignoring the parents' rotation and scale, which Unity applies.
        set { localPosition = parent == null ? value : value - parent.position; }
    }

    // the scale in the world: the product of the scales up the hierarchy
    public Vector3 lossyScale {
        get {
            var p = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
            return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
        }
    }

    /// <summary>
    /// Keeps localPosition, so the world position moves with the new parent; Unity's SetParent
    /// keeps the world position by default.
    /// </summary>
    public void SetParent(Transform p) {
        parent?.children.Remove(this);
        parent = p;
        p?.children.Add(this);
    }

    public int childCount { get { return children.Count; } }
    public Transform GetChild(int i) { return children[i]; }
    public int GetSiblingIndex() { return parent == null ? SceneManager.objects.FindAll(o => o.transform.parent == null).IndexOf(gameObject) : parent.children.IndexOf(this); }
    public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
}
}
