/*
 * Wraps the RevmobPluginIOS interstitial calls as a singleton: Start registers this object for
 * native replies and caches the first interstitial, and dismiss and close replies are passed on to
 * the two events.
 */
using UnityEngine;

public class RevmobManager : MonoBehaviour {

	public delegate void OnInterstitialClosed();
	public event OnInterstitialClosed interstitialClosedHandler;

	public delegate void OnInterstitialDimissed();
	public event OnInterstitialDimissed interstitialDimissedHandler;

	public delegate void OnMoreGamesClosed();
	public delegate void OnMoreGamesDimissed();


	public static RevmobManager instance;
	public bool multipleInterstitial;
	public bool autoShow;

	// Use this for initialization
	void Awake () {

		instance = this;
	}

	/// <summary>
	/// In Start rather than Awake, so for objects loaded together RevmobSetup in
	/// RevmobPluginIOS.Awake has already run.
	/// </summary>
	void Start(){
		RevmobPluginIOS.SetRevmobCallbackHandler(name);
		RevmobPluginIOS.RevmobCacheInterstitial();
	}

	public bool HasCachedInterstitial(){
		return RevmobPluginIOS.RevmobHasCachedInterstitial();
	}

	public void ShowInterstitial(){
		RevmobPluginIOS.RevmobShowInterstitial();
	}

	public bool ShowCachedInterstitial(){
		if(HasCachedInterstitial()){
			RevmobPluginIOS.RevmobShowInterstitial();

			return true;
		}else{
			return false;
		}
	}

	void OnRevmobInterstitialDimissed(){
		// Without multipleInterstitial nothing here caches another interstitial after the first.
		if(multipleInterstitial){
			RevmobPluginIOS.RevmobCacheInterstitial();
		}
		if(interstitialDimissedHandler!=null){
			interstitialDimissedHandler();
		}
	}

	void OnRevmobInterstitialClosed(){
		if(interstitialClosedHandler!=null){
			interstitialClosedHandler();
		}
	}
}
