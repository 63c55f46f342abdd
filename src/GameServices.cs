/*
 * Keeps one persistent service object that wraps the leaderboard and ad helpers. A duplicate
 * created by a later scene load destroys itself, so the first object survives. Both helpers are
 * created lazily, either by the delayed Invokes or by the first call that needs them.
 */
using UnityEngine;

public class GameServices : MonoBehaviour {

	public static GameServices instance;
	private GoogleAd googleAds;
	private LeaderboardAndroid leaderboardPlayStore;

	void Awake() {
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
		// Leaderboard and ads are created after short delays, or at first use if that comes sooner;
		// the leaderboard only once online.
		Invoke ("InitLeaderBoard", 0.25f);
		Invoke ("InitAds", 1f);
		DontDestroyOnLoad (transform.gameObject);
	}

	void InitLeaderBoard() {
		// The null check means repeated calls create the leaderboard at most once.
		if (CheckNetwork () && leaderboardPlayStore == null) {
			leaderboardPlayStore = new LeaderboardAndroid (Constant.LEADERBOARD_ID);
		}
	}

	internal void SubmitScore(int score) {
		if (CheckNetwork() && score >= 0) {
			// Called again here because the delayed creation is skipped if the device was offline
			// at that time.
			InitLeaderBoard ();
			leaderboardPlayStore.UpdateLeaderboardWithScore (score);
		}
	}

	internal void ShowLeaderBoard() {
		if(CheckNetwork()) {
			InitLeaderBoard ();
			leaderboardPlayStore.ShowLeaderboard ();
		} else {
			ShowMsg ();
		}
	}

	internal void InitAds() {
		if (googleAds == null) {
			googleAds = new GoogleAd ();
		}
	}

	internal void LoadFullAds () {
		InitAds ();
		googleAds.LoadInterstitialAd ();
	}

	/// <summary>
	/// These three methods rely on googleAds having already been created by InitAds or LoadFullAds.
	/// </summary>
	internal void ShowFullAds() {
		googleAds.ShowInterstitialAd();
	}

	internal void ShowBanner() {
		googleAds.ShowBannerAd();
	}

	internal void HideBanner() {
		googleAds.HideBannerAd();
	}

	internal void ShowMsg() {
		AndroidMessage.Create ("Network Error", "Internet Connection not Available.");
	}

	public bool CheckNetwork() {
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return true;
		}
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return false;
		} else {
			return true;
		}
	}
}
