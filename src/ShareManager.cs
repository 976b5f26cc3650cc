/*
 * Singleton forwarding share requests to SharePluginIOS; Awake registers its name for the native
 * reply, and ShareDone raises shareDoneHandler.
 */
using UnityEngine;

public class ShareManager : MonoBehaviour {

	public delegate void OnShareDone();
	public event OnShareDone shareDoneHandler;

	public static ShareManager instance;

	void Awake(){
		instance = this;

		SharePluginIOS.SetShareManagerCallbackHandler(name);
	}

	public void Share(string text, string url){
		SharePluginIOS.Share(text, url);
	}

	/// <summary>
	/// Sends the url set on SharePluginIOS.instance.
	/// </summary>
	public void ShareWithURL(string text){
		SharePluginIOS.ShareWithURL(text);
	}

	public void ShareDone(){
		if(shareDoneHandler!=null){
			shareDoneHandler();
		}
	}
}
