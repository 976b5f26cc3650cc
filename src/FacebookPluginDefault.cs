/*
 * Same-signature no-op versions of the FacebookPluginIOS calls; FacebookHasToken returns false,
 * which would make FacebookManager.Start skip its automatic login.
 */
using UnityEngine;

public class FacebookPluginDefault : MonoBehaviour {

	static public void SetFacebookCallbackHandler(string target){}

	static public void FacebookStart(){}
	static public void FacebookLogin(){}
	static public void FacebookReportScore(int score){}
	static public void FacebookInvite(string msg){}
	static public void FacebookFetchLeaderboard(){}

	static public bool FacebookHasToken(){
		return false;
	}

	static public void FacebookLogout(){}
}
