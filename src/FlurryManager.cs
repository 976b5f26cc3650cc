/*
 * Singleton that forwards events to FlurryPluginIOS.LogEvent; parameters are serialized to a JSON
 * string by MiniJSON, and the one-argument form passes null.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryManager : MonoBehaviour {

	public static FlurryManager instance;

	void Awake(){
		instance = this;
	}

	public void LogEvent(string eventName){
		FlurryPluginIOS.LogEvent(eventName, null);
	}

	public void LogEvent(string eventName, Dictionary<string, string> dict){
		FlurryPluginIOS.LogEvent(eventName, MiniJSON.Json.Serialize(dict));
	}
}
