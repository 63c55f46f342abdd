/*
 * Button handlers for the game scene.
 */
using UnityEngine;

public class InGame : MonoBehaviour {

	public void BtnReplay () {
		Sound.instance.PlaySfx (Sound.instance.audioBtnTap);
		// Starting from 2, the first two replays lower the count and reload the scene. The third,
		// if online, shows an ad instead and resets the count to 2. Offline, the count keeps
		// falling below zero and each replay reloads.
		if (Constant.AD_COUNT <= 0 && GameServices.instance.CheckNetwork()) {
			Constant.AD_COUNT = 2;
			GameServices.instance.ShowFullAds ();
		} else { 
			Constant.AD_COUNT--;
			Application.LoadLevel ("GamePlay");
		}
	} 

	public void BtnHome() {
		Sound.instance.PlaySfx (Sound.instance.audioBtnTap);
		Application.LoadLevel ("Menu");
	}

	public void BtnTapToPlay() {
		Sound.instance.PlaySfx (Sound.instance.audioBtnTap);
		Destroy (GameObject.Find ("TapToPlay"));
		Constant.START_FLAG = true;
	}
}
