/*
 * Same-signature no-op versions of the RevmobPluginIOS calls; RevmobHasCachedInterstitial reports
 * false, so nothing ever counts as ready.
 */
using UnityEngine;

public class RevmobPluginDefault : MonoBehaviour {

	static public void SetRevmobCallbackHandler(string target){}
	
	static public void RevmobCacheInterstitial(){}
	static public bool RevmobHasCachedInterstitial(){
		return false;
	}
	static public void RevmobShowInterstitial(){}
}
