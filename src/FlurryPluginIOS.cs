/*
 * Declares the native FlurryStart and FlurryLogEvent calls; Awake passes the inspector key to
 * FlurryStart on the iPhone player only.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class FlurryPluginIOS : MonoBehaviour {

	public string key;

	[DllImport ("__Internal")]
	static public extern void FlurryLogEvent(
		string eventName,
		string eventParams
	);
	
	[DllImport ("__Internal")]
	static public extern void FlurryStart(
		string key
	);

	// Use this for initialization
	void Awake () {

		if(Application.platform!=RuntimePlatform.IPhonePlayer){
			gameObject.SetActive(false);
			return;
		}

		FlurryStart(key);
	}

	static public void LogEvent (
		string eventName,
		string eventParams
	){
		// Checked here as well, since a static call runs even when this component's object was
		// deactivated in Awake.
		if(Application.platform!=RuntimePlatform.IPhonePlayer){
			return;
		}
		FlurryLogEvent(eventName, eventParams);
	}
}
