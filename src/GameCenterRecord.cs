/*
 * Holds one leaderboard reading; GetRankPercent gives rank 1 of 100 as 1.0 and rank 51 of 100 as
 * 0.5.
 */
using UnityEngine;

public class GameCenterRecord {
	public int rank;
	public int totalPlayers;
	public int score;
	public string leaderboard;
	public int timeScope;
	public int playerScope;

	public float GetRankPercent(){
		return 1.0f - ((rank-1.0f) / totalPlayers);
	}
}
