/*
 * Stores the music setting and the best score in PlayerPrefs.
 */
using UnityEngine;

public class UserRecord : MonoBehaviour {

	private const string DB_NAME = "DB_CBJ";
	private const string MUSIC = "MUSIC";
	private const string USER_HIGH_SCORE = "USER_HIGH_SCORE";

	void Awake () {
		CreateDataBase ();
	}

	public static void CreateDataBase () {
		// A missing DB_NAME key reads as 0, so defaults are written only on the first run; later
		// runs read 1 and keep the stored values.
		if (PlayerPrefs.GetInt (DB_NAME) == 0) {
			PlayerPrefs.SetInt (DB_NAME, 1);
			PlayerPrefs.SetInt (MUSIC, 0);
			PlayerPrefs.SetInt (USER_HIGH_SCORE, 0);
		}
	}

	public static int GetUserHighScore () {
		return PlayerPrefs.GetInt (USER_HIGH_SCORE);
	}

	public static void SetUserHighScore (int score) {
		// Only a strictly higher score replaces the record; for example, 12 replaces 10, but 10
		// does not.
		if (score > GetUserHighScore ()) {
			PlayerPrefs.SetInt (USER_HIGH_SCORE, score);
		}
	}

	public static void SetMusic (int vol) {
		PlayerPrefs.SetInt (MUSIC, vol);
	}

	public static int GetMusic () {
		return PlayerPrefs.GetInt (MUSIC);
	}
}
