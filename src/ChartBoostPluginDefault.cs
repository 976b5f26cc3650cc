using UnityEngine;

/// <summary>
/// No-op counterpart of the Chartboost plugin.
/// </summary>
public class ChartBoostPluginDefault : MonoBehaviour {

	public static void SetChartBoostCallbackHandler(string target) {
		//Do Nothing
	}

	public static void ChartBoostCacheMoreGames() {
		//Do Nothing
	}

	public static void ChartBoostCacheInterstitial() {
		//Do Nothing
	}

	/// <summary>
	/// Always reports nothing cached, so cache-dependent showing never happens.
	/// </summary>
	public static bool ChartBoostHasCachedInterstitial() {
		return false;
	}

	public static void ChartBoostShowInterstitial() {
		//Do Nothing
	}

	public static void ChartBoostShowMoreGames() {
		//Do Nothing
	}
}
