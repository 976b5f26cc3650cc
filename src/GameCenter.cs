/*
 * Authenticates the local player through Unity's Social API and keeps leaderboard records keyed
 * "leaderboard_playerScope_timeScope" in memory and in PlayerPrefs. Refresh runs DoRefresh, which
 * calls the native FetchGameCenterData naming OnGameCenterRefreshed as the reply method; FillData
 * parses and stores that reply's JSON, and refreshHandler receives the record. GetRecord reads
 * memory first, then PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public delegate void GameCenterDataRefreshed(GameCenterRecord record);


public class GameCenter : MonoBehaviour {
	public event GameCenterDataRefreshed refreshHandler;

	public static GameCenter instance;

	public Dictionary<string, GameCenterRecord> records = new Dictionary<string, GameCenterRecord>();
	public string playerName;
	public string defaultLeaderboardId;
	public bool autoRefresh;

	/// <summary>
	/// True from the start of a DoRefresh until its fetch call is issued; the default Refresh drops
	/// calls made meanwhile.
	/// </summary>
	private bool waitingRefresh = false;

	[DllImport ("__Internal")]
	static public extern void SetGameCenterCallbackHandler(string target);

	// Use this for initialization
	void Awake () {
		instance = this;

		SetGameCenterCallbackHandler(name);

		// On success the name is saved and refreshHandler gets null, meaning authentication rather
		// than data, so listeners must accept a null record.
		Social.localUser.Authenticate(delegate(bool success) {
			if (success)
			{
				Debug.Log ("Authentication successful");
				PlayerPrefs.SetString("gc_player_name", Social.localUser.userName);
				PlayerPrefs.Save ();
				
				this.playerName = GetPlayerName();
				if(autoRefresh){
					Refresh();
				}
				
				if(this.refreshHandler!=null){
					this.refreshHandler(null);
				}
			}
			else
				Debug.Log("Authentication failed");
		});
	}

	[DllImport ("__Internal")]
	static public extern void RefreshGameCenter();

	public void Refresh(float time = 0){
		if(waitingRefresh){
			return;
		}

		StartCoroutine(DoRefresh(time, defaultLeaderboardId, 0, 0));
	}

	/// <summary>
	/// Does not check waitingRefresh, though DoRefresh still sets and clears it.
	/// </summary>
	public void Refresh(string leaderboard, int playerScope, int timeScope){
		StartCoroutine(DoRefresh(0, leaderboard, playerScope, timeScope));
	}

	[DllImport ("__Internal")]
	static public extern void FetchGameCenterData(
		string leaderboard,
		int playerScope,
		int timeScope,
		string callback);

	IEnumerator DoRefresh(float time, string leaderboard, int playerScope, int timeScope){
		waitingRefresh = true;

		yield return new WaitForSeconds(time);

		GameCenter.FetchGameCenterData(leaderboard, playerScope, timeScope, "OnGameCenterRefreshed");

		// Cleared once the request is issued, not when its reply arrives.
		waitingRefresh = false;
	}

	void OnGameCenterRefreshed(string data){
		GameCenterRecord record = FillData(data);
		if(refreshHandler!=null){
			refreshHandler(record);
		}
	}

	GameCenterRecord FillData(string data){
		Dictionary<string, object> dict = MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
		// Same format as GetRecord: leaderboard "main", player scope 0 and time scope 1 give
		// "main_0_1". All six keys read below must be present or the dictionary indexer throws.
		string key = string.Format("{0}_{1}_{2}", dict["leaderboard"], dict["playerscope"], dict["timescope"]);

		GameCenterRecord record = new GameCenterRecord();
		record.rank = System.Convert.ToInt32(dict["rank"]);
		record.totalPlayers = System.Convert.ToInt32(dict["totalplayers"]);
		record.score = System.Convert.ToInt32(dict["score"]);
		record.timeScope = System.Convert.ToInt32(dict["timescope"]);
		record.playerScope = System.Convert.ToInt32(dict["playerscope"]);
		record.leaderboard = dict["leaderboard"] as string;

		records[key] = record;

		PlayerPrefs.SetString(key, data);

		return record;
	}

	public GameCenterRecord GetRecord(string leaderboard, int playerScope, int timeScope){
		string key = string.Format("{0}_{1}_{2}", leaderboard, playerScope, timeScope);

		if(records.ContainsKey(key)){
			return records[key];
		}

		// Reparsing through FillData also fills the dictionary, so later calls for this key take
		// the first branch.
		if(PlayerPrefs.HasKey(key)){
			return FillData( PlayerPrefs.GetString(key) );
		}

		return null;
	}

	public GameCenterRecord GetRecord(int playerScope, int timeScope){
		return GetRecord(defaultLeaderboardId, playerScope, timeScope);
	}

	static public string GetPlayerName(){
		return PlayerPrefs.GetString("gc_player_name");
	}
	
	public void ReportScore(string leaderboardId, long score){
		// Skips silently, with no refresh, unless the id is non-empty and the local user is
		// authenticated.
		if (leaderboardId != null && leaderboardId != string.Empty && Social.Active != null
		    && Social.localUser.authenticated)
		{
			Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardId);
			Social.ReportScore(score, leaderboardId, 
			                   delegate(bool success) {
				Debug.Log(success?"Reported score successfully":"Failed to report score");
				// Refreshes two seconds later whether or not the report succeeded.
				if(autoRefresh){
					Refresh(2f);
				}
			});
		}
	}

	public void ReportScore(long score){
		ReportScore(defaultLeaderboardId, score);
	}
}
