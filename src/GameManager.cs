/*
 * Sets up a round: it clears the shared flags and score, shows a white 0, and requests an
 * interstitial ad. Ball calls UpdateScore on each point and schedules GameOverLogic by name on a
 * loss. GameOverLogic records the best score and fills the game-over panel.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public static GameManager instance;
	public Material[] tempColor;
	public GameObject tempPoint;
	public GameObject tempGameOver;

	void Awake () {
		instance = this;
		ResetData ();
		UpdateScore (Color.white);
		GameServices.instance.LoadFullAds ();
	}

	void Update () {
	
	}

	void ResetData() {
		Constant.START_FLAG = false;
		Constant.GAME_OVER = false;
		Constant.POINT = 0;
	}

	internal void UpdateScore(Color clr) {
		tempPoint.GetComponent<Text> ().color = clr;
		tempPoint.GetComponent<Text> ().text = Constant.POINT.ToString ();
	}

	internal void GameOverLogic() {
		UserRecord.SetUserHighScore (Constant.POINT);
		tempPoint.SetActive (false);
		tempGameOver.SetActive (true);
		// The two score texts are the first children of the panel's first and second children.
		tempGameOver.transform.GetChild (0).transform.GetChild (0).GetComponent<Text> ().text = Constant.POINT.ToString ();
		tempGameOver.transform.GetChild (1).transform.GetChild (0).GetComponent<Text> ().text = UserRecord.GetUserHighScore ().ToString ();
	}
}
