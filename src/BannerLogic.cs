/*
 * Cycles the banner image through the sprites every five seconds and opens the store page whose
 * index matches the sprite shown when tapped. The index is kept in Constant.BANNER_INDEX, so it
 * outlives this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BannerLogic : MonoBehaviour {

	public Sprite[] banner;
	public GameObject tempBtn;
	private string[] URL = new string [5];
	private float TIME = 5f;

	private void Awake () {
		URL[0] = "https://play.google.com/store/apps/details?id=com.cyvemex.jumpingsky";
		URL[1] = "https://play.google.com/store/apps/details?id=com.cyvemex.mathmagic";
		URL[2] = "https://play.google.com/store/apps/details?id=com.cyvemex.basketleague";
		URL[3] = "https://play.google.com/store/apps/details?id=com.cyvemex.spaceshooter";
		URL[4] = "https://play.google.com/store/apps/details?id=com.cyvemex.circledash";
		tempBtn = GameObject.Find ("Banner");
		Invoke ("ChangeBanner", TIME);
	}

	void ChangeBanner() {
		Constant.BANNER_INDEX++;
		// After index 4 the banner wraps back to 0, so banner needs at least five sprites.
		Constant.BANNER_INDEX %= 5;
		tempBtn.GetComponent<Image> ().sprite = banner[Constant.BANNER_INDEX];
		Invoke ("ChangeBanner", TIME);
	}

	public void BannerClick() {
		Application.OpenURL (URL [Constant.BANNER_INDEX]);
	}
}
