// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with the life cycle a scene load gives (Awake, OnEnable, Start, Update, OnDisable)
// and SendMessage. Unity itself is not rebuilt here; Host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public class Object {
    string mName;
    internal bool destroyed;

    public string name {
        get { Component c = this as Component; return c != null ? c.gameObject.name : mName; }
        set { Component c = this as Component; if (c != null) c.gameObject.name = value; else mName = value; }
    }

    public static bool operator == (Object a, Object b) {
        bool an = (object)a == null || a.destroyed;
        bool bn = (object)b == null || b.destroyed;
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }

    public static bool operator != (Object a, Object b) { return !(a == b); }

    public static Object FindObjectOfType (Type type) {
        Object[] found = FindObjectsOfType(type);
        return found.Length > 0 ? found[0] : null;
    }

    /// <summary>Components of the type on active objects, in creation order.</summary>
    public static Object[] FindObjectsOfType (Type type) {
        // Only components are checked, so asking for typeof(GameObject) gives an empty array here,
        // while Unity returns the active GameObjects.
        List<Object> found = new List<Object>();
        foreach (GameObject go in GameObject.all.ToArray())
            if (go.activeInHierarchy)
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
        return found.ToArray();
    }

    /// <summary>
    /// Clones the object's whole hierarchy with its components; fields that point inside the
    /// original point into the clone. The scene's templates stand for prefab assets, so the clone
    /// comes out active, at the root.
    /// </summary>
    public static Object Instantiate (Object original) {
        GameObject source = original as GameObject ?? ((Component)original).gameObject;
        Dictionary<Object, Object> map = new Dictionary<Object, Object>();
        GameObject clone = Clone(source, null, map);
        clone.name = source.name + "(Clone)";
        foreach (KeyValuePair<Object, Object> pair in map)
            if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
        clone.SetActive(true);
        return map[original];
    }

    static GameObject Clone (GameObject source, Transform parent, Dictionary<Object, Object> map) {
        GameObject go = new GameObject(source.name);
        go.mActive = false;
        go.transform.parent = parent;
        go.transform.localPosition = source.transform.localPosition;
        go.transform.localScale = source.transform.localScale;
        map[source] = go;
        map[source.transform] = go.transform;
        foreach (Component c in source.components)
            if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
        foreach (Transform child in source.transform.children.ToArray())
            Clone(child.gameObject, go.transform, map).mActive = child.gameObject.mActive;
        return go;
    }

    static void CopyFields (Object from, Object to, Dictionary<Object, Object> map) {
        for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
            // Private fields without SerializeField are copied too, so the clone keeps the
            // original's runtime state; Unity's Instantiate copies only serialized fields and
            // leaves the rest at their initial values.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                object value = f.GetValue(from);
                Array array = value as Array;
                // A List in a field ends up shared by the original and the clone, with its Object
                // entries still pointing at the original; Unity gives the clone its own list with
                // those references remapped.
                if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
                    array = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Map(array.GetValue(i), map), i);
                    value = array;
                }
                f.SetValue(to, Map(value, map));
            }
        }
        if (from is Behaviour) ((Behaviour)to).mEnabled = ((Behaviour)from).mEnabled;
    }

    static object Map (object value, Dictionary<Object, Object> map) {
        Object o = value as Object;
        return o is not null && map.ContainsKey(o) ? map[o] : value;
    }

    /// <summary>
    /// Takes effect at once: the object compares equal to null straight away and OnDestroy is never
    /// called, whereas Unity waits until the end of the frame and then calls OnDestroy.
    /// </summary>
    public static void Destroy (Object obj) {
        GameObject go = obj as GameObject;
        if (go == null) {
            Component c = (Component)obj;
            if (c is Behaviour) ((Behaviour)c).Disable();
            if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
            c.gameObject.components.Remove(c);
            c.destroyed = true;
            return;
        }
        if (go.activeInHierarchy) go.Deactivate();
        go.transform.parent = null;
        go.Forget();
    }
}

public sealed class GameObject : Object {
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    internal bool mActive = true;
    public Transform transform;

    public GameObject (string name) {
        this.name = name;
        all.Add(this);
        transform = AddComponent<Transform>();
    }

    public bool activeSelf { get { return mActive; } }

    public bool activeInHierarchy {
        get { return mActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    public Collider collider { get { return GetComponent<Collider>(); } }
    public Animation animation { get { return GetComponent<Animation>(); } }

    /// <summary>
    /// Compares whole names only, so a path such as "Parent/Child" is looked up as one name;
    /// Unity's Find treats '/' as a step down the hierarchy.
    /// </summary>
    public static GameObject Find (string name) {
        foreach (GameObject go in all)
            if (go.name == name && go.activeInHierarchy) return go;
        return null;
    }

    public void SetActive (bool value) {
        if (mActive == value) return;
        bool was = activeInHierarchy;
        mActive = value;
        if (!was && activeInHierarchy) {
            List<Behaviour> list = new List<Behaviour>();
            Collect(list);
            list.Sort((a, b) => a.id.CompareTo(b.id));
            foreach (Behaviour b in list) b.Wake();
            foreach (Behaviour b in list) if (b.gameObject.activeInHierarchy) b.Enable();
        } else if (was && !activeInHierarchy) {
            mActive = true;
            Deactivate();
            mActive = false;
        }
    }

    void Collect (List<Behaviour> list) {
        if (!mActive) return;
        foreach (Component c in components) if (c is Behaviour) list.Add((Behaviour)c);
        foreach (Transform child in transform.children) child.gameObject.Collect(list);
    }

    /// <summary>OnDisable on the hierarchy's enabled behaviours; their coroutines end.</summary>
    internal void Deactivate () {
        List<Behaviour> list = new List<Behaviour>();
        Collect(list);
        foreach (Behaviour b in list) {
            b.Disable();
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null) mb.StopAllCoroutines();
        }
    }

    internal void Forget () {
        destroyed = true;
        all.Remove(this);
        foreach (Component c in components) c.destroyed = true;
        foreach (Transform child in transform.children.ToArray()) child.gameObject.Forget();
    }

    public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

    public Component AddComponent (Type type) {
        Component c = (Component)Activator.CreateInstance(type, true);
        c.gameObject = this;
        components.Add(c);
        Behaviour b = c as Behaviour;
        if (b != null && activeInHierarchy) {
            b.Wake();
            if (activeInHierarchy) b.Enable();
        }
        return c;
    }

    public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }

    public Component GetComponent (Type type) {
        foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
        return null;
    }

    public T[] GetComponents<T> () where T : Component {
        List<T> list = new List<T>();
        foreach (Component c in components) if (c is T) list.Add((T)c);
        return list.ToArray();
    }

    /// <summary>Over this object and its active children.</summary>
    public T[] GetComponentsInChildren<T> () where T : Component {
        List<T> list = new List<T>();
        if (activeInHierarchy) AddInChildren(list);
        return list.ToArray();
    }

    void AddInChildren<T> (List<T> list) where T : Component {
        list.AddRange(GetComponents<T>());
        foreach (Transform child in transform.children)
            if (child.gameObject.mActive) child.gameObject.AddInChildren(list);
    }

    /// <summary>
    /// Calls the method on each component that has it, public or not, with no argument or the one
    /// given; a method that returns IEnumerator starts as a coroutine.
    /// </summary>
    public void SendMessage (string methodName, object value = null) {
        foreach (Component c in components.ToArray()) {
            MethodInfo m = Component.FindMethod(c.GetType(), methodName);
            // A message that no component takes is dropped silently; Unity's SendMessage logs an
            // error for it unless told not to require a receiver.
            if (m == null) continue;
            ParameterInfo[] ps = m.GetParameters();
            object arg = ps.Length == 0 || value == null || ps[0].ParameterType.IsInstanceOfType(value)
                ? value : Convert.ChangeType(value, ps[0].ParameterType);
            c.Invoke(m, ps.Length == 0 ? null : new object[] { arg });
        }
    }
}

public class Component : Object {
    static int count;
    static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
    internal int id = ++count;
    public GameObject gameObject;

    public Transform transform { get { return gameObject.transform; } }
    public Collider collider { get { return GetComponent<Collider>(); } }
    public Animation animation { get { return GetComponent<Animation>(); } }
    public AudioSource audio { get { return GetComponent<AudioSource>(); } }
    public Camera camera { get { return GetComponent<Camera>(); } }

    public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
    public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
    public T[] GetComponents<T> () where T : Component { return gameObject.GetComponents<T>(); }
    public T[] GetComponentsInChildren<T> () where T : Component { return gameObject.GetComponentsInChildren<T>(); }
    public void SendMessage (string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

    /// <summary>The most derived method of that name with at most one parameter.</summary>
    internal static MethodInfo FindMethod (Type type, string name) {
        string key = type.FullName + "." + name;
        MethodInfo found;
        if (methods.TryGetValue(key, out found)) return found;
        for (Type t = type; t != null && found == null; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
        return methods[key] = found;
    }

    /// <summary>As Unity does, an exception is logged and the frame goes on.</summary>
    internal void Invoke (MethodInfo m, object[] args) {
        try {
            IEnumerator routine = m.Invoke(this, args) as IEnumerator;
            if (routine != null && this is MonoBehaviour) ((MonoBehaviour)this).StartCoroutine(routine);
        } catch (TargetInvocationException e) {
            Debug.LogError("Exception: " + e.InnerException);
        }
    }

    internal void Call (string name) {
        MethodInfo m = FindMethod(GetType(), name);
        if (m != null && m.GetParameters().Length == 0) Invoke(m, null);
    }
}

public class Behaviour : Component {
    internal bool mEnabled = true;
    internal bool awake, onEnabled, started;

    public bool enabled {
        get { return mEnabled; }
        set {
            mEnabled = value;
            if (!value) Disable();
            else if (awake && gameObject.activeInHierarchy) Enable();
        }
    }

    internal void Wake () {
        if (awake) return;
        awake = true;
        Call("Awake");
    }

    internal void Enable () {
        if (onEnabled || !mEnabled || destroyed) return;
        onEnabled = true;
        Call("OnEnable");
    }

    internal void Disable () {
        if (!onEnabled) return;
        onEnabled = false;
        Call("OnDisable");
    }
}

public class MonoBehaviour : Behaviour {
    public Coroutine StartCoroutine (IEnumerator routine) { return Coroutine.Start(this, routine, null); }

    public Coroutine StartCoroutine (string methodName) {
        MethodInfo m = FindMethod(GetType(), methodName);
        return Coroutine.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
    }

    public void StopCoroutine (string methodName) {
        foreach (Coroutine c in Coroutine.running.ToArray())
            if (c.owner == this && c.methodName == methodName) c.Stop();
    }

    public void StopAllCoroutines () {
        foreach (Coroutine c in Coroutine.running.ToArray())
            if (c.owner == this) c.Stop();
    }
}

public class YieldInstruction {}

public class WaitForSeconds : YieldInstruction {
    internal float until;
    /// <summary>
    /// The end time is fixed when the object is made, so a WaitForSeconds that is kept and yielded
    /// again waits no more; in Unity the wait is counted from each yield.
    /// </summary>
    public WaitForSeconds (float seconds) { until = Time.time + seconds; }
}

/// <summary>
/// A running coroutine: `null` waits a frame, WaitForSeconds game time, a Coroutine or a WWW its
/// end.
/// </summary>
public sealed class Coroutine : YieldInstruction {
    internal static List<Coroutine> running = new List<Coroutine>();
    internal MonoBehaviour owner;
    internal string methodName;
    internal bool done;
    IEnumerator routine;
    object wait;
    int frame;

    internal static Coroutine Start (MonoBehaviour owner, IEnumerator routine, string methodName) {
        Coroutine c = new Coroutine();
        c.owner = owner;
        c.routine = routine;
        c.methodName = methodName;
        running.Add(c);
        c.Step();
        return c;
    }

    internal void Stop () {
        done = true;
        running.Remove(this);
    }

    internal bool Ready () {
        if (wait is WaitForSeconds) return Time.time >= ((WaitForSeconds)wait).until;
        if (wait is Coroutine) return ((Coroutine)wait).done;
        if (wait is WWW) return ((WWW)wait).isDone;
        return Time.frameCount > frame;
    }

    internal void Step () {
        try {
            if (!routine.MoveNext()) { Stop(); return; }
        } catch (Exception e) {
            Debug.LogError("Exception: " + e);
            Stop();
            return;
        }
        wait = routine.Current;
        frame = Time.frameCount;
    }
}
}
