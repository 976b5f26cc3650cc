using UnityEngine;

/// <summary>
/// Audio manager: the music and the sound effects, the first and second AudioSource on its object.
/// </summary>
public class AM : MonoBehaviour {
    public static AudioSource bgm;
    public static AudioSource sfx;

    void Awake () {
        AudioSource[] sources = GetComponents<AudioSource>();
        bgm = sources[0];
        sfx = sources[1];
    }
}
