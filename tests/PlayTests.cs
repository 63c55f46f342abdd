/*
 * Plays the built game end to end: each Play call starts the program as its own dotnet process,
 * writes all the commands to its input and splits the output on the echoed "> " lines, so piece 0
 * is what printed before the first command and piece n is what command n printed. Separate
 * processes give each game fresh static state, such as saved scores, ad readiness and Engine's
 * object list. ServiceCallTests instead call scripts inside the test process, capturing Console
 * into a StringWriter, for paths that no command reaches.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays the game through the start, in its own process, as a player would.
/// </summary>
public class PlayTests {
	/// <summary>
	/// The first wait lets the menu finish its setup; Red is hit first for a point, then a touch at
	/// x 100 turns the ring 90 degrees, so the second bounce lands on Yellow (index 1) while the
	/// ball is still Red, which these tests expect to end the round, and the last wait lets the
	/// game-over screen appear.
	/// </summary>
	static readonly string[] ScoreOneThenDie = { "wait 1", "click BtnPlay", "click BtnTapToPlay", "bounce", "touch 100", "bounce", "wait 1" };

	/// <summary>
	/// Returns what was printed before the first command, then after each command.
	/// </summary>
	static string[] Play (params string[] commands) {
		var start = new ProcessStartInfo ("dotnet", typeof (Engine).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
		using var game = Process.Start (start);
		// Closing input makes the game's ReadLine return null after the last command, so the
		// process ends and ReadToEnd returns; Quit ends it sooner.
		game.StandardInput.Write (string.Join ("\n", commands) + "\n");
		game.StandardInput.Close ();
		var output = game.StandardOutput.ReadToEnd ();
		game.WaitForExit ();
		// For k commands this gives k+1 pieces, unless the process exits first.
		return Regex.Split (output, "^> .*\n", RegexOptions.Multiline);
	}

	[Fact]
	public void LaunchOpensMenuThenSignsInOnlineAndSetsUpAds () {
		// At 0.02 s a frame, these waits run 10, 5 and 35 frames, ending near 0.2, 0.3 and 1.0 s,
		// so sign-in is expected between 0.2 and 0.3 s and ad setup only after 0.3 s.
		var s = Play ("wait 0.2", "wait 0.1", "wait 0.7");
		Assert.Contains ("scene: Menu", s [0]);
		Assert.Contains ("sound: BGM played", s [0]);
		Assert.Contains ("Muted image hidden", s [0]);
		Assert.DoesNotContain ("signed in", s [1]);
		Assert.Contains ("Google Play: signed in", s [2]);
		Assert.DoesNotContain ("ads:", s [2]);
		Assert.Contains ("ads: child-directed False", s [3]);
		Assert.Contains ("ads: interstitial loaded", s [3]);
		Assert.DoesNotContain ("signed in", string.Concat (Play ("net off", "wait 1")));
	}

	[Fact]
	public void SoundButtonMutesAndUnmutes () {
		var s = Play ("click BtnMusic", "click BtnRate", "click BtnMusic");
		Assert.Contains ("sound: BtnTap played", s [1]);
		Assert.Contains ("sound: BGM stopped", s [1]);
		Assert.Contains ("Muted image Muted", s [1]);
		// The Rate click that falls while sound is muted plays no tap sound.
		Assert.DoesNotContain ("sound:", s [2]);
		Assert.Contains ("sound: BGM played", s [3]);
		Assert.Contains ("Muted image hidden", s [3]);
	}

	[Fact]
	public void LinksOpenOnlineAndShowNetworkErrorOffline () {
		var s = Play ("click BtnRate", "click BtnMore", "click BtnFB", "net off", "click BtnRate", "click BtnMore", "click BtnFB");
		// Piece 0 has no link, so the three online clicks must open three different links.
		Assert.Equal (3, s.Take (4).Select (x => Regex.Match (x, "link opened: .*").Value).Where (x => x != "").Distinct ().Count ());
		// Piece 4 is the net off command, and pieces 5 to 7 are the three offline clicks.
		foreach (var offline in s.Skip (5)) {
			Assert.Contains ("dialog: Network Error / Internet Connection not Available.", offline);
			Assert.DoesNotContain ("link opened", offline);
		}
	}

	[Fact]
	public void LeaderboardShowsSavedBestOnlineAndNetworkErrorOffline () {
		var s = Play ("wait 1", "click BtnLeaderBoard", "net off", "click BtnLeaderBoard");
		Assert.Contains ("Google Play: score 0 submitted to YOUR_LEADERBOARD_ID", s [2]);
		Assert.Contains ("Google Play: leaderboard YOUR_LEADERBOARD_ID, best 0", s [2]);
		Assert.Contains ("dialog: Network Error", s [4]);
		Assert.DoesNotContain ("Google Play", s [4]);
		// Piece 4 is the click after the network returns, so a game launched offline still reaches
		// the leaderboard.
		Assert.Contains ("leaderboard YOUR_LEADERBOARD_ID, best 0", Play ("net off", "wait 1", "net on", "click BtnLeaderBoard") [4]);
	}

	[Fact]
	public void QuitEndsTheProgram () {
		var s = Play ("click BtnQuit", "wait 1");
		Assert.Contains ("quit", s [1]);
		// Quit ends the process, so the trailing wait is never read and only two pieces exist.
		Assert.Equal (2, s.Length);
	}

	[Fact]
	public void BannerStepsEveryFiveSecondsAndOpensThePageOfTheSpriteShown () {
		// Pieces 2 and 3 fall just before and at about 5 s, when the banner should step from
		// Banner0 to Banner1; 20 s later it has stepped four more times through five sprites, back
		// to Banner0 and its first link.
		var s = Play ("click BannerClick", "wait 4.9", "wait 0.1", "click BannerClick", "wait 20", "click BannerClick");
		Assert.Contains ("Banner image Banner0", s [2]);
		Assert.Contains ("Banner image Banner1", s [3]);
		Assert.Contains ("Banner image Banner0", s [5]);
		var links = new [] { 1, 4, 6 }.Select (i => Regex.Match (s [i], "link opened: .*").Value).ToArray ();
		Assert.NotEqual (links [0], links [1]);
		Assert.Equal (links [0], links [2]);
	}

	[Fact]
	public void PlayOpensGamePlayWithWhiteZeroAndFlashingTapToPlay () {
		var s = Play ("wait 1", "click BtnPlay", "wait 0.5", "wait 0.5");
		Assert.Contains ("scene: GamePlay", s [2]);
		Assert.Contains ("ads: interstitial loaded", s [2]);
		Assert.Contains ("Score text \"0\" RGBA(1.000, 1.000, 1.000, 1.000)", s [2]);
		Assert.Contains ("TapToPlay text \"\"", s [2]);
		Assert.Contains ("TapToPlay text \"Tap To Play\"", s [3]);
		Assert.Contains ("TapToPlay text \"\"", s [4]);
	}

	[Fact]
	public void TapToPlayStartsPlay () {
		var s = Play ("wait 1", "click BtnPlay", "touch 100", "bounce", "click BtnTapToPlay", "bounce");
		Assert.DoesNotContain ("rotation", s [3]);
		Assert.DoesNotContain ("sound: Point", s [4]);
		Assert.DoesNotContain ("TapToPlay", s [5]);
		Assert.Contains ("Score text \"1\"", s [6]);
	}

	[Fact]
	public void TouchTurnsTheRingByHalvesOnlyWhilePlaying () {
		// Touch 100 gives 90, the first touch at 600 brings it back to 0 (the bare "Ring" line),
		// the second gives 270, and a bounce there lands on Blue with a Red ball, ending the
		// round, after which touches turn nothing.
		var s = Play ("wait 1", "click BtnPlay", "click BtnTapToPlay", "touch 100", "touch 600", "touch 600", "bounce", "touch 100");
		Assert.Contains ("Ring rotation 90\n", s [4]);
		Assert.Contains ("Ring\n", s [5]);
		Assert.Contains ("Ring rotation 270\n", s [6]);
		Assert.Contains ("sound: Die played", s [7]);
		Assert.Contains ("Ring rotation 270\n", s [8]);
	}

	[Fact]
	public void BounceOnOwnColourScoresThenBallTakesANeighbourColour () {
		// After 0.4 s the ball is still Red, and by 0.5 s it has taken Yellow or Blue, the colours
		// beside Red in tempColor order.
		var s = Play ("wait 1", "click BtnPlay", "click BtnTapToPlay", "bounce", "wait 0.4", "wait 0.1");
		Assert.Contains ("bounce on Red", s [4]);
		Assert.Contains ("sound: Point played", s [4]);
		Assert.Contains ("Score text \"1\" RGBA(1.000, 0.000, 0.000, 1.000)", s [4]);
		Assert.Contains ("Ball material Red velocity (0.00, 6.50, 0.00)", s [4]);
		Assert.Contains ("Ball material Red", s [5]);
		Assert.Matches ("Ball material (Yellow|Blue)", s [6]);
	}

	[Fact]
	public void MissEndsTheRoundAndKeepsTheBest () {
		// Piece 6 is the dying bounce, piece 7 the game-over screen, piece 8 a bounce that must do
		// nothing, and piece 13 the second round ending at zero with the best still 1.
		var s = Play (ScoreOneThenDie.Concat (new [] { "bounce", "click BtnReplay", "click BtnTapToPlay", "touch 100", "bounce", "wait 1" }).ToArray ());
		Assert.Contains ("sound: Die played", s [6]);
		Assert.Contains ("Ball hidden", s [6]);
		Assert.Contains ("Particle(Clone)", s [6]);
		Assert.Contains ("Score text", s [6]);
		Assert.DoesNotContain ("Score text", s [7]);
		Assert.Matches ("ThisScore\\s+Value text \"1\"[^\n]*\\s+BestScore\\s+Value text \"1\"", s [7]);
		Assert.DoesNotContain ("sound:", s [8]);
		Assert.Matches ("ThisScore\\s+Value text \"0\"[^\n]*\\s+BestScore\\s+Value text \"1\"", s [13]);
	}

	[Fact]
	public void ReplayReloadsAndEveryThirdOnlineShowsAnAd () {
		// Pieces 8 to 10 are the first three replays, and the third shows an ad instead of
		// reloading; pieces 12 to 14 are the replays made offline, where the third reloads with no
		// ad.
		var s = Play (ScoreOneThenDie.Concat (new [] { "click BtnReplay", "click BtnReplay", "click BtnReplay", "net off", "click BtnReplay", "click BtnReplay", "click BtnReplay" }).ToArray ());
		Assert.Contains ("scene: GamePlay", s [8]);
		Assert.Contains ("Score text \"0\" RGBA(1.000, 1.000, 1.000, 1.000)", s [8]);
		Assert.Contains ("scene: GamePlay", s [9]);
		Assert.Contains ("ads: interstitial shown", s [10]);
		Assert.DoesNotContain ("scene:", s [10]);
		Assert.Contains ("scene: GamePlay", s [14]);
		Assert.DoesNotContain ("ads: interstitial shown", s [14]);
	}

	[Fact]
	public void HomeKeepsSoundSettingAndBestWithoutDoubling () {
		var s = Play (new [] { "click BtnMusic" }.Concat (ScoreOneThenDie).Concat (new [] { "click BtnHome", "click BtnLeaderBoard" }).ToArray ());
		Assert.Contains ("scene: Menu", s [9]);
		Assert.Contains ("Muted image Muted", s [9]);
		Assert.DoesNotContain ("sound:", s [9]);
		// Each of these lines must be a root exactly once, so returning to the menu cannot leave
		// two copies of Sound or GameServices.
		Assert.Single (Regex.Matches (s [9], "^  Sound$", RegexOptions.Multiline));
		Assert.Single (Regex.Matches (s [9], "^  GameServices$", RegexOptions.Multiline));
		Assert.Contains ("best 1", s [10]);
	}
}

/// <summary>
/// Calls that no command reaches, made in this process on the scripts as the game joins them.
/// </summary>
public class ServiceCallTests {

	static StringWriter Capture () {
		var printed = new StringWriter ();
		// This redirects Console for the whole test process, so the output printed by the plugin
		// calls below lands in the returned writer.
		Console.SetOut (printed);
		return printed;
	}

	[Fact]
	public void AdsShowOnlyWhenLoadedOrMade () {
		var printed = Capture ();
		var ads = new GoogleAd ();
		ads.ShowInterstitialAd ();
		ads.ShowInterstitialAd ();
		ads.ShowBannerAd ();
		ads.HideBannerAd ();
		ads.RefreshBannerAd ();
		ads.DestroyBannerAd ();
		// Two show calls must print one shown ad and no failure, and every banner call made before
		// LoadBannerAd must print nothing.
		Assert.Single (Regex.Matches (printed.ToString (), "interstitial shown"));
		Assert.DoesNotContain ("no interstitial", printed.ToString ());
		Assert.DoesNotContain ("banner", printed.ToString ());
		ads.LoadBannerAd (TextAnchor.LowerCenter);
		ads.ShowBannerAd ();
		ads.HideBannerAd ();
		Assert.Matches ("banner \\d+ shown\n.*banner \\d+ hidden", printed.ToString ());
	}

	[Fact]
	public void SubmitScoreSendsScoresOfZeroOrMoreOnlyOnline () {
		var printed = Capture ();
		new GameObject ("GameServices").AddComponent<GameServices> ();
		// Fifteen frames make 0.3 s, the time by which the launch test expects sign-in.
		for (var i = 0; i < 15; i++) Engine.Frame ();
		GameServices.instance.SubmitScore (-1);
		GameServices.instance.SubmitScore (0);
		Application.internetReachability = NetworkReachability.NotReachable;
		GameServices.instance.SubmitScore (3);
		// The network is turned back on because static state is shared with other tests that run
		// in this process.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Only the 0 goes through: -1 is expected to be refused and 3 is sent while offline.
		Assert.Single (Regex.Matches (printed.ToString (), "submitted"));
		Assert.Contains ("score 0 submitted", printed.ToString ());
	}
}
