using UnityEngine;

/// <summary>
/// No-op counterpart of the iOS plugin. Ratio 0.5 picks Chartboost half the time.
/// </summary>
public class AdsPluginDefault : MonoBehaviour {

	public static void AdsAdd() {
		//Do Nothing
	}
	
	public static void AdsRemove() {
		//Do Nothing
	}
	
	public static void AdsShow() {
		//Do Nothing
	}
	
	public static void AdsHide() {
		//Do Nothing
	}
	
	public static float GetChartboostRatio() {
		return 0.5f;
	}

}
