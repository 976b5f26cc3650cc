/*
 * Keeps login state, a friend leaderboard and avatars for the native calls in FacebookPluginIOS.
 * Awake rebuilds friends from the JSON cached in PlayerPrefs. Native replies reach OnLogined,
 * which forces a leaderboard fetch, and OnLeaderboardFetched, which caches and parses the reply
 * and notifies loadFriendsHandler. Each avatar pass loads saved PNGs first, then downloads those
 * missing or more than a day old.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

[Serializable]
public class FriendData{
	public Texture2D avatar;
	public string name;
	public int score;
	public string uid;

	public bool played;
}

public class FacebookManager : MonoBehaviour {

	public delegate void OnFacebookLogined();
	public event OnFacebookLogined loginHandler;

	public delegate void OnFacebookLoginFailed();
	public event OnFacebookLoginFailed loginFailHandler;

	public delegate void OnFacebookFriendsLoaded();
	public event OnFacebookFriendsLoaded loadFriendsHandler;

	public delegate void OnFacebookAvatarUpdated(string uid);
	public event OnFacebookAvatarUpdated updateAvatarHandler;

	public static FacebookManager instance;

	[System.NonSerialized]
	public FriendData[] friends;

	public Texture2D defaultAvatar;

	public bool logined;
	/// <summary>
	/// Starts at -120 so an unforced RefreshLeaderboard right at launch passes the 120 s check: 0 −
	/// (−120) = 120.
	/// </summary>
	private float lastRefreshTime = -120.0f;

	void Awake(){
		instance = this;
		FacebookPluginIOS.SetFacebookCallbackHandler(name);

		//fetch local data
		string text = PlayerPrefs.GetString("facebook_data");
		SyncData(text);

		SyncAvatars();
	}

	public void Login(){
		FacebookPluginIOS.FacebookLogin();
	}

	/// <summary>
	/// Fires loadFriendsHandler so listeners see friends as null, and deletes the cached JSON so
	/// the next Awake starts empty; saved avatar files stay.
	/// </summary>
	public void Logout(){
		FacebookPluginIOS.FacebookLogout();

		logined = false;
		friends = null;
		if(loadFriendsHandler!=null){
			loadFriendsHandler();
		}

		PlayerPrefs.DeleteKey("facebook_data");
	}

	public void Start(){
		FacebookPluginIOS.FacebookStart();

		if(FacebookPluginIOS.FacebookHasToken()){
			FacebookPluginIOS.FacebookLogin();
		}
	}

	public void Invite(string msg){
		FacebookPluginIOS.FacebookInvite(msg);
	}
	
	public void ReportScore(int score){
		FacebookPluginIOS.FacebookReportScore(score);
	}

	/// <summary>
	/// Forces the fetch so it skips the 120 s throttle.
	/// </summary>
	void OnLogined(){
		logined = true;
		if(loginHandler!=null){
			loginHandler();
		}

		RefreshLeaderboard(true);
	}
	

	/// <summary>
	/// Does nothing while logged out; otherwise unforced calls fetch at most once per 120 s of real
	/// time: with the last fetch at 100 s, a call at 190 s is skipped and one at 220 s fetches.
	/// </summary>
	public void RefreshLeaderboard(bool force = false){
		if(logined){
			if(force || Time.realtimeSinceStartup - lastRefreshTime >= 120.0f){
				lastRefreshTime = Time.realtimeSinceStartup;
				FacebookPluginIOS.FacebookFetchLeaderboard();
			}
		}
	}
	
	public string GetAvatarURL(string uid){
		return string.Format("https://graph.facebook.com/{0}/picture?width=256&height=256", uid);
	}

	public string GetAvatarFilename(string uid){
		return string.Format("avatar_{0}.png", uid);
	}

	public string GetAvatarPath(string uid){
		return Path.Combine(Application.temporaryCachePath, GetAvatarFilename(uid));
	}


	void OnLeaderboardFetched(string data){
		PlayerPrefs.SetString("facebook_data", data);

		SyncData(data);
		if(loadFriendsHandler!=null){
			loadFriendsHandler();
		}

		SyncAvatars();
	}
	
	void OnScoreReported(){
		RefreshLeaderboard(true);
	}

	void SyncData(string data){
		// Null or empty data leaves friends as they were; otherwise the JSON must be an array of
		// objects with name, score and uid keys.
		if(!string.IsNullOrEmpty(data)){
			List<object> lst = MiniJSON.Json.Deserialize(data) as List<object>;

			//List to array
			friends = new FriendData[lst.Count];
			int i = 0;
			foreach(Dictionary<string, object> entry in lst){
				FriendData friend = new FriendData();
				friend.avatar = defaultAvatar;
				friend.name = (string)entry["name"];
				friend.score = Convert.ToInt32(entry["score"]);
				friend.uid = (string)entry["uid"];

				friends[i++] = friend;
			}
		}
	}

	void SyncAvatars(){
		// Cancels a pass still running, and any other coroutine on this component, before
		// restarting on the current friends array.
		StopAllCoroutines();
		StartCoroutine("DownloadAvatars");
	}

	IEnumerator DownloadAvatars(){
		yield return StartCoroutine("DownloadLocalAvatars");
        yield return StartCoroutine("DownloadRemoteAvatars");
    }

	IEnumerator DownloadLocalAvatars(){
		if(friends==null) yield break;

		foreach(FriendData friend in friends){
			if(friend.avatar!=null && friend.avatar!= defaultAvatar){
				//Has avatar downloaded
				continue;
			}
			
			string path = GetAvatarPath(friend.uid);

			if(File.Exists(path)){
				WWW www = new WWW("file://" + path);
				yield return www;
				
				if(www.error==null){
					friend.avatar = www.texture;

					if(updateAvatarHandler!=null){
						updateAvatarHandler(friend.uid);
					}
				}
			}
		}

	}

	IEnumerator DownloadRemoteAvatars(){
		if(friends==null) yield break;
		
		foreach(FriendData friend in friends){
			// Only a friend with an avatar and a timestamp at most a day old is skipped: saved 20
			// h ago is 0.83 days and kept, 30 h ago is 1.25 days and downloaded again.
			if(friend.avatar != null){
				string text = PlayerPrefs.GetString(GetAvatarFilename(friend.uid));
				if(!string.IsNullOrEmpty(text)){
					DateTime date = DateTime.Parse(text);
					if((DateTime.Now - date).TotalDays<= 1.0f){//Less than one day, no need to update
						continue;
					}
				}
			}

			string url = GetAvatarURL(friend.uid);

			WWW www = new WWW(url);
			yield return www;
			
			if(www.error==null){
				friend.avatar = www.texture;

				// The saved file feeds later local passes, and the timestamp drives the one-day
				// check above.
				File.WriteAllBytes(GetAvatarPath(friend.uid), www.bytes);
				PlayerPrefs.SetString(GetAvatarFilename(friend.uid), DateTime.Now.ToString());

				if(updateAvatarHandler!=null){
					updateAvatarHandler(friend.uid);
				}
			}
		}
	}
}
