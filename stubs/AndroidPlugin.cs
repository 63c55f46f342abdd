// Stand-in for the Android plug-in that src/ calls: ads (GoogleMobileAd), Google Play sign-in and
// leaderboards (GooglePlayConnection, GooglePlayManager) and the native dialog (AndroidMessage).
// No ad network, Google Play or device is here: each call does its plain part and prints it.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidMonth { MARCH }
public enum GADBannerSize { BANNER }
public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public static class GoogleMobileAd {
	static int bannerCount;
	public static bool IsInterstitialReady { get; private set; }

	public static void Init () {
		Console.WriteLine ("ads: initialised");
	}

	public static void AddKeyword (string keyword) {
		Console.WriteLine ("ads: keyword " + keyword);
	}

	public static void SetBirthday (int year, AndroidMonth month, int day) {
		Console.WriteLine ($"ads: birthday {year} {month} {day}");
	}

	public static void TagForChildDirectedTreatment (bool tag) {
		Console.WriteLine ("ads: child-directed " + tag);
	}

	public static void LoadInterstitialAd () {
		// The ad is ready at once in this stub; the real plugin loads it over the network and
		// reports readiness later.
		IsInterstitialReady = true;
		Console.WriteLine ("ads: interstitial loaded");
	}

	public static void ShowInterstitialAd () {
		Console.WriteLine (IsInterstitialReady ? "ads: interstitial shown" : "ads: no interstitial loaded to show");
		IsInterstitialReady = false;
	}

	public static GoogleMobileAdBanner CreateAdBanner (TextAnchor anchor, GADBannerSize size) {
		var banner = new GoogleMobileAdBanner { id = ++bannerCount };
		Console.WriteLine ($"ads: banner {banner.id} {size} loaded at {anchor}");
		return banner;
	}

	public static void DestroyBanner (int id) {
		Console.WriteLine ($"ads: banner {id} destroyed");
	}
}

public class GoogleMobileAdBanner {
	public int id;
	public bool ShowOnLoad = true;

	public void Show () {
		Console.WriteLine ($"ads: banner {id} shown");
	}

	public void Hide () {
		Console.WriteLine ($"ads: banner {id} hidden");
	}

	public void Refresh () {
		Console.WriteLine ($"ads: banner {id} refreshed");
	}
}

public class GooglePlayConnection {
	public static readonly GooglePlayConnection Instance = new GooglePlayConnection ();
	public static GPConnectionState State { get; private set; }

	/// <summary>
	/// Sign-in always succeeds at once here, with none of the real plugin's account dialog or
	/// failure.
	/// </summary>
	public void Connect () {
		State = GPConnectionState.STATE_CONNECTED;
		Console.WriteLine ("Google Play: signed in");
	}
}

public class GooglePlayManager {
	public static readonly GooglePlayManager instance = new GooglePlayManager ();
	readonly Dictionary<string, int> best = new Dictionary<string, int> ();

	public void SubmitScoreById (string leaderboardId, int score) {
		best [leaderboardId] = Math.Max (score, best.GetValueOrDefault (leaderboardId));
		Console.WriteLine ($"Google Play: score {score} submitted to {leaderboardId}");
	}

	public void ShowLeaderBoardById (string leaderboardId) {
		Console.WriteLine ($"Google Play: leaderboard {leaderboardId}, best {best.GetValueOrDefault (leaderboardId)}");
	}
}

public static class AndroidMessage {
	public static void Create (string title, string message) {
		Console.WriteLine ($"dialog: {title} / {message}");
	}
}
