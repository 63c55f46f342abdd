/*
 * Handles the main menu buttons, each of which plays the tap sound first. The music toggle flips
 * the stored MUSIC value between 0 and 1 and shows tempMusic's second child image only while the
 * value is 1, which Sound treats as muted. External links open only when CheckNetwork reports a
 * connection; otherwise a network error message appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour {

	public GameObject tempMusic;

	void Awake () {
		// Sets the icon from the stored value when the menu loads, so it matches the last choice.
		if (UserRecord.GetMusic () == 0) {
			tempMusic.transform.GetChild(1).GetComponent<Image> ().enabled = false;
		} else {
			tempMusic.transform.GetChild(1).GetComponent<Image> ().enabled = true;
		}
	}

	private void MusicBtnLogic () {
		// For example, a stored 0 (sound on) becomes 1 and the image appears; a second tap returns
		// it to 0.
		if (UserRecord.GetMusic () == 0) {
			tempMusic.transform.GetChild(1).GetComponent<Image> ().enabled = true;
			UserRecord.SetMusic (1);
		} else {
			tempMusic.transform.GetChild(1).GetComponent<Image> ().enabled = false;
			UserRecord.SetMusic (0);
		}
	}

	public void BtnPlay() {
		Sound.instance.PlaySfx (Sound.instance.audioBtnTap);
		Application.LoadLevel ("GamePlay");
	}

	public void BtnLeaderBoard() {
		Sound.instance.PlaySfx (Sound.instance.audioBtnTap);
		GameServices.instance.ShowLeaderBoard ();
	}

	public void BtnMusic() {
		Sound.instance.PlaySfx (Sound.instance.audioBtnTap);
		MusicBtnLogic ();
	}

	public void BtnRate() {
		Sound.instance.PlaySfx (Sound.instance.audioBtnTap);
		if (GameServices.instance.CheckNetwork()) {
			Application.OpenURL ("http://play.google.com/store/apps/details?id=com.cyvemex.colorballjump");
		}else {
			GameServices.instance.ShowMsg ();
		}
	}

	public void BtnMore() {
		Sound.instance.PlaySfx (Sound.instance.audioBtnTap);
		if(GameServices.instance.CheckNetwork()) {
			Application.OpenURL ("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
		}else {
			GameServices.instance.ShowMsg ();
		}
	}

	public void BtnFB() {
		Sound.instance.PlaySfx (Sound.instance.audioBtnTap);
		if(GameServices.instance.CheckNetwork()) {
			Application.OpenURL ("https://www.facebook.com/CyveMex/?ref=page_internal");
		}else {
			GameServices.instance.ShowMsg ();
		}
	}

	public void BtnQuit() {
		Sound.instance.PlaySfx (Sound.instance.audioBtnTap);
		Application.Quit ();
	}


}
