/*
 * Declares the native Facebook* calls linked into the iOS build through __Internal;
 * FacebookManager makes each of these calls, and its private On* methods are reached through the
 * object name passed to SetFacebookCallbackHandler.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class FacebookPluginIOS : MonoBehaviour {

	[DllImport ("__Internal")]
	static public extern void SetFacebookCallbackHandler(string target);

	[DllImport ("__Internal")]
	static public extern void FacebookStart();

	[DllImport ("__Internal")]
	static public extern void FacebookLogin();

	[DllImport ("__Internal")]
	static public extern void FacebookReportScore(int score);

	[DllImport ("__Internal")]
	static public extern void FacebookInvite(string msg);

	[DllImport ("__Internal")]
	static public extern bool FacebookHasToken();
	
	[DllImport ("__Internal")]
	static public extern void FacebookFetchLeaderboard();

	[DllImport ("__Internal")]
	static public extern void FacebookLogout();
}
