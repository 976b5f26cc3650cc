/*
 * Declares the native ChartBoost* calls linked into the iOS build and, on waking, passes the
 * inspector key and secret to ChartBoostSetup.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class ChartBoostPluginIOS : MonoBehaviour {

	public string key;
	public string secret;

	[DllImport ("__Internal")]
	static public extern void SetChartBoostCallbackHandler(string target);
	[DllImport ("__Internal")]
	static public extern void ChartBoostCacheMoreGames();
	[DllImport ("__Internal")]
	static public extern void ChartBoostCacheInterstitial();
	[DllImport ("__Internal")]
	static public extern bool ChartBoostHasCachedInterstitial();
	[DllImport ("__Internal")]
	static public extern void ChartBoostShowInterstitial();
	[DllImport ("__Internal")]
	static public extern void ChartBoostShowMoreGames();
	[DllImport ("__Internal")]
	static public extern void ChartBoostSetup(string key, string secret);


	// Use this for initialization
	void Awake () {
		// Off the iPhone player the object deactivates itself and returns before ChartBoostSetup,
		// since __Internal imports resolve only in the iOS build.
		if(Application.platform!=RuntimePlatform.IPhonePlayer){
			gameObject.SetActive(false);
			return;
		}

		ChartBoostSetup(key, secret);
	}
}
