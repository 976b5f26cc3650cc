/*
 * Declares native ad functions that are linked into the iOS build, and calls setup once at startup
 * with the inspector's key, secret and offsets.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class AdsPluginIOS : MonoBehaviour {

	public static AdsPluginIOS instance;
	public string key;
	public string secret;
	public float offsetX = 0.5f;
	public float offsetY = 0.5f;

	[DllImport ("__Internal")]
	public static extern void AdsAdd();
	[DllImport ("__Internal")]
	public static extern void AdsRemove();
	[DllImport ("__Internal")]
	public static extern void AdsSetup(string key, string secret, float offsetX, float offsetY);
	[DllImport ("__Internal")]
	public static extern void AdsShow();
	[DllImport ("__Internal")]
	public static extern void AdsHide();
	[DllImport ("__Internal")]
	public static extern float GetChartboostRatio();
	[DllImport ("__Internal")]
	public static extern void PrefetchConfigs();

	void Awake() {

		instance = this;
		// These externs resolve only in the iOS binary, so on other platforms the object is
		// disabled and the setup calls are skipped.
		if (Application.platform != RuntimePlatform.IPhonePlayer) {
			gameObject.SetActive(false);
		} else {
			// instance was just set to this, so these are this component's own offsets.
			AdsSetup(key, secret, instance.offsetX, instance.offsetY);
			PrefetchConfigs();
		}
	}

}
