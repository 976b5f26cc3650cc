/*
 * No-op versions of the three share calls, matching SharePluginIOS's signatures.
 */
using UnityEngine;

public class SharePluginDefault : MonoBehaviour {

	static public void SetShareManagerCallbackHandler(string target){}
	static public void Share(string text, string url){}
	static public void ShareWithURL(string text){}
}
