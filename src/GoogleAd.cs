/*
 * Wraps the static GoogleMobileAd calls. The constructor initializes the plugin, sets targeting
 * keywords and flags, and starts loading an interstitial. The other methods load or show the
 * interstitial and manage a single banner.
 */
using UnityEngine;

public class GoogleAd : MonoBehaviour {

	public GoogleMobileAdBanner bannerAd;

	public GoogleAd () {
		GoogleMobileAd.Init ();
		GoogleMobileAd.AddKeyword("app");
		GoogleMobileAd.AddKeyword("Travel");
		GoogleMobileAd.AddKeyword("game");
		GoogleMobileAd.SetBirthday(1989, AndroidMonth.MARCH, 18);
		GoogleMobileAd.TagForChildDirectedTreatment(false);
		GoogleMobileAd.LoadInterstitialAd();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void LoadInterstitialAd () {
		GoogleMobileAd.LoadInterstitialAd();
	}

	public void ShowInterstitialAd () {
		// A call made before an interstitial has finished loading does nothing.
		if (GoogleMobileAd.IsInterstitialReady) {
			GoogleMobileAd.ShowInterstitialAd ();
		}
	}

	public void LoadBannerAd (TextAnchor anchor) {
		bannerAd = null;
		bannerAd = GoogleMobileAd.CreateAdBanner (anchor, GADBannerSize.BANNER);
		// The banner stays hidden after loading until ShowBannerAd is called.
		bannerAd.ShowOnLoad = false;
	}

	public void ShowBannerAd () {
		if (bannerAd != null) {
			bannerAd.Show ();
		}
	}

	public void HideBannerAd () {
		if (bannerAd != null) {
			bannerAd.Hide ();
		}
	}

	public void RefreshBannerAd () {
		if (bannerAd != null) {
			bannerAd.Refresh ();
		}
	}

	public void DestroyBannerAd () {
		if (bannerAd != null) {
			GoogleMobileAd.DestroyBanner (bannerAd.id);
		}
	}
}
