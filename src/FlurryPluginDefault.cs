/*
 * Same-signature no-op version of FlurryPluginIOS.LogEvent.
 */
using UnityEngine;

public class FlurryPluginDefault : MonoBehaviour {

	static public void LogEvent(string eventName, string eventParams){}

}
