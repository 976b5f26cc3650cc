/*
 * Declares native share, notification and StartAppirater calls; on the iPhone player Awake calls
 * StartAppirater with appID and schedules a reminder, and ShareWithURL shares using the inspector
 * url.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class SharePluginIOS : MonoBehaviour {
	public string url;

	public static SharePluginIOS instance;
	public string appID;
	public string notifyMsg;
	public int notifyDays;

	[DllImport ("__Internal")]
	static public extern void SetShareManagerCallbackHandler(string target);
	
	[DllImport ("__Internal")]
	static public extern void Share(string text, string url);

	[DllImport ("__Internal")]
	static public extern void StartAppirater(string appID);

	[DllImport ("__Internal")]
	static public extern void ClearNotifications();

	[DllImport ("__Internal")]
	static public extern void ScheduleNotification(string msg, int days);

	// Use this for initialization
	void Awake () {	
		// Set before the platform check, so ShareWithURL can read url even where the object is
		// then deactivated.
		instance = this;

		if(Application.platform!=RuntimePlatform.IPhonePlayer){
			gameObject.SetActive(false);
			return;
		}


		StartAppirater(appID);
		// Runs only with a nonzero notifyDays and a message; earlier notifications are cleared
		// first.
		if(notifyDays!=0 && !string.IsNullOrEmpty(notifyMsg)){
			ClearNotifications();
			ScheduleNotification(notifyMsg, notifyDays);
		}
	}
	
	static public void ShareWithURL(string text){
		Share(text, instance.url);
	}
}
