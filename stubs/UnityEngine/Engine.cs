// Stand-in for the rest of the Unity engine that the scripts touch: Debug (to standard output),
// Time, Screen, Application (it reports the iPhone player, which the scripts are written for and
// lib__Internal.so answers for), Camera, colliders, Animation, audio (no sound device: nothing is
// heard), Texture2D, attributes, and Host, the frame step that Unity's player loop would run.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public static class Debug {
    public static void Log (object message) { Console.WriteLine(message); }
    public static void LogError (object message) { Console.WriteLine(message); }
}

public static class Time {
    public static float deltaTime;
    public static float time;
    public static int frameCount;
    public static float realtimeSinceStartup { get { return time; } }
}

public static class Screen {
    public static int width = 640;
    public static int height = 960;
}

public enum RuntimePlatform { IPhonePlayer, LinuxPlayer }

public static class Application {
    static string mPersistent = "save";
    public static RuntimePlatform platform { get { return RuntimePlatform.IPhonePlayer; } }
    public static string temporaryCachePath = System.IO.Path.GetTempPath();

    /// <summary>Set by the host; PlayerPrefs reads its file there at next use.</summary>
    public static string persistentDataPath {
        get { return mPersistent; }
        set { mPersistent = value; System.IO.Directory.CreateDirectory(value); PlayerPrefs.Reset(); }
    }
}

public class Camera : Behaviour {
    public static Camera main;
    public Rect rect;
    public float orthographicSize;
    public Vector3 WorldToScreenPoint (Vector3 position) { return position; }
}

public class Collider : Component {
    public bool enabled = true;
}

public class BoxCollider : Collider {
    public Vector3 center;
    public Vector3 size;
    public Bounds bounds { get { return new Bounds(transform.position + center, size); } }
}

/// <summary>No clips are loaded here: Play records the clip's name and it ends at once.</summary>
public class Animation : Behaviour {
    public string clip;
    public bool isPlaying { get { return false; } }
    public bool Play () { return true; }
    public bool Play (string name) { clip = name; return true; }
}

public class AudioClip : Object {}

public class AudioSource : Behaviour {
    public bool mute;
    public void Play () {}
    public void Pause () {}
    public void PlayOneShot (AudioClip clip) {}
}

public class Texture2D : Object {}

[AttributeUsage(AttributeTargets.Class)]
public class ExecuteInEditMode : Attribute {}

[AttributeUsage(AttributeTargets.Class)]
public class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) {} }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute { public RequireComponent (Type type) {} }

/// <summary>What Unity's player does each frame, and a fresh world for a new scene.</summary>
public static class Host {
    public static void Frame (float deltaTime) {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        Time.frameCount++;
        List<Behaviour> live = new List<Behaviour>();
        foreach (GameObject go in GameObject.all.ToArray())
            if (go.activeInHierarchy)
                foreach (Component c in go.components) if (c is Behaviour) live.Add((Behaviour)c);
        foreach (Behaviour b in live)
            if (b.onEnabled && !b.started) { b.started = true; b.Call("Start"); }
        foreach (Behaviour b in live) if (b.onEnabled && b.started) b.Call("Update");
        foreach (Behaviour b in live) if (b.onEnabled && b.started) b.Call("LateUpdate");
        foreach (Coroutine c in Coroutine.running.ToArray())
            if (!c.done && c.Ready()) c.Step();
    }

    /// <summary>Forgets every object and coroutine, as loading another scene does.</summary>
    public static void Clear () {
        GameObject.all.Clear();
        Coroutine.running.Clear();
    }
}
}
