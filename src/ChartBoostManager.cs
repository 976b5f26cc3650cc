/*
 * Wraps the ChartBoost native plugin. Start passes this GameObject's name to the plugin as its
 * callback handler and caches the first interstitial. The private OnChartBoost methods forward
 * dismiss and close notifications to the C# events and refill the caches.
 */
using UnityEngine;

public class ChartBoostManager : MonoBehaviour {

	public delegate void OnMoreGamesClosed();
	public delegate void OnMoreGamesDimissed();
	public delegate void OnInterstitialClosed();
	public delegate void OnInterstitialDimissed();

	public event OnInterstitialClosed interstitialClosedHandler;
	public event OnInterstitialDimissed interstitialDimissedHandler;

	public static ChartBoostManager instance;


	public bool multipleInterstitial;
	public bool autoShow;

	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		ChartBoostPluginIOS.SetChartBoostCallbackHandler (name);
		ChartBoostPluginIOS.ChartBoostCacheInterstitial ();
	}

	public bool HasCachedInterstitial() {
		return ChartBoostPluginIOS.ChartBoostHasCachedInterstitial ();
	}

	public void ShowInterstitial() {
		ChartBoostPluginIOS.ChartBoostShowInterstitial ();
	}

	/// <summary>
	/// Shows an interstitial only when one is cached. The result tells callers such as AdsManager
	/// whether anything was shown, so they can fall back to another provider.
	/// </summary>
	public bool ShowCachedInterstitial() {
		if (HasCachedInterstitial()) {
			ChartBoostPluginIOS.ChartBoostShowInterstitial ();
			return true;
		}
		return false;
	}

	public void ShowMoreGames() {
		ChartBoostPluginIOS.ChartBoostShowMoreGames ();
	}

	public void CacheInterstitial() {
		ChartBoostPluginIOS.ChartBoostCacheInterstitial ();
	}

	/// <summary>
	/// When multipleInterstitial is set, a fresh interstitial is cached after each dismissal so a
	/// later show can succeed. Without it, nothing here recaches one.
	/// </summary>
	void OnChartBoostInterstitialDimissed () {
		if (multipleInterstitial) {
			CacheInterstitial();
		}
		// An event with no subscribers is null, so it is checked before Invoke.
		if (interstitialDimissedHandler != null) {
			interstitialDimissedHandler.Invoke();
		}
	}

	void OnChartBoostInterstitialClosed () {
		if (interstitialClosedHandler != null) {
			interstitialClosedHandler.Invoke();
		}
	}

	/// <summary>
	/// Recaches the more-games screen after each dismissal.
	/// </summary>
	void OnChartBoostMoreGamesDimissed() {
		ChartBoostPluginIOS.ChartBoostCacheMoreGames ();
	}

}
