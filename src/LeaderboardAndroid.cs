/*
 * Wraps Google Play leaderboard calls for one id. Creating it starts a connection if there is
 * none, and submitting or showing works only while connected.
 */
using UnityEngine;

public class LeaderboardAndroid : MonoBehaviour {

	private string leaderboardId;

	public LeaderboardAndroid(string leaderboardId)
	{
		if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED) {
			GooglePlayConnection.Instance.Connect();
		}

		// With a null or empty id, the field stays unset and only a log line is written.
		if(leaderboardId == null || leaderboardId.Length == 0) {
			Debug.Log("No valid leaderboard Id provided.");
		} else {
			this.leaderboardId = leaderboardId;
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setLeaderboardId (string leaderboardId) {
		this.leaderboardId = leaderboardId;
	}

	public void UpdateLeaderboardWithScore (int score) {
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			GooglePlayManager.instance.SubmitScoreById (leaderboardId, score);
		}
	}

	public void ShowLeaderboard () {
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			// The stored high score is submitted first, so the board includes the best local
			// result.
			UpdateLeaderboardWithScore (UserRecord.GetUserHighScore ());
			GooglePlayManager.instance.ShowLeaderBoardById (leaderboardId);
		} else {
			// When not connected, a show request only starts a connection, and the board is not
			// shown on this call.
			GooglePlayConnection.Instance.Connect ();
		}
	}
}
