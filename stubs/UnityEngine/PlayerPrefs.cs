// Stand-ins for Unity's PlayerPrefs (a file under Application.persistentDataPath, read at first use
// and written by Save), WWW (file:// only: there is no network) and Social (Game Center, a sign-in
// service not rebuilt here: nobody is signed in).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

public static class PlayerPrefs {
    static Dictionary<string, object> values;

    static string path { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

    static Dictionary<string, object> prefs {
        get {
            if (values == null)
                values = (File.Exists(path) ? MiniJSON.Json.Deserialize(File.ReadAllText(path)) : null) as Dictionary<string, object>
                    ?? new Dictionary<string, object>();
            return values;
        }
    }

    internal static void Reset () { values = null; }

    public static bool HasKey (string key) { return prefs.ContainsKey(key); }
    public static void DeleteKey (string key) { prefs.Remove(key); }
    public static int GetInt (string key, int defaultValue = 0) { return HasKey(key) ? Convert.ToInt32(prefs[key]) : defaultValue; }
    public static float GetFloat (string key, float defaultValue = 0) { return HasKey(key) ? Convert.ToSingle(prefs[key]) : defaultValue; }
    public static string GetString (string key, string defaultValue = "") { return HasKey(key) ? (string)prefs[key] : defaultValue; }
    public static void SetInt (string key, int value) { prefs[key] = value; }
    public static void SetFloat (string key, float value) { prefs[key] = (double)value; }
    public static void SetString (string key, string value) { prefs[key] = value; }
    public static void Save () { File.WriteAllText(path, MiniJSON.Json.Serialize(prefs)); }
}

public class WWW {
    public string error;
    public byte[] bytes;
    public bool isDone = true;

    public WWW (string url) {
        if (url.StartsWith("file://") && File.Exists(url.Substring(7)))
            bytes = File.ReadAllBytes(url.Substring(7));
        else
            error = "no network: " + url;
    }

    public Texture2D texture { get { return error == null ? new Texture2D() : null; } }
}

public class LocalUser {
    public string userName = string.Empty;
    public bool authenticated;
    /// <summary>
    /// Calls back false at once, where Unity's Social.localUser.Authenticate can succeed when a
    /// platform service signs the player in.
    /// </summary>
    public void Authenticate (Action<bool> callback) { callback(false); }
}

public static class Social {
    public static readonly LocalUser localUser = new LocalUser();
    public static object Active { get { return localUser; } }
    public static void ReportScore (long score, string board, Action<bool> callback) { callback(false); }
}
}
