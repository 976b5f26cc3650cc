/*
 * Declares the native Revmob* calls linked into the iOS build; Awake passes the inspector key to
 * RevmobSetup on the iPhone player and deactivates the object elsewhere.
 */
using UnityEngine;

using System.Runtime.InteropServices;

public class RevmobPluginIOS : MonoBehaviour {
	
	public string key;
	
	[DllImport ("__Internal")]
	static public extern void SetRevmobCallbackHandler(string target);
	
	[DllImport ("__Internal")]
	static public extern void RevmobCacheInterstitial();

	[DllImport ("__Internal")]
	static public extern bool RevmobHasCachedInterstitial();

	[DllImport ("__Internal")]
	static public extern void RevmobShowInterstitial();

	[DllImport ("__Internal")]
	static public extern void RevmobSetup(string key);

	// Use this for initialization
	void Awake () {		
		// __Internal imports resolve only in the iOS build.
		if(Application.platform!=RuntimePlatform.IPhonePlayer){
			gameObject.SetActive(false);
			return;
		}

		RevmobSetup(key);
	}
}
