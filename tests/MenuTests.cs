/*
 * Drives the menu scenes through the PlayTest helpers, which load scenes, wait simulated seconds,
 * click named objects, and read the printed output and the screen dump. The tests check splash
 * timing, sound toggles, the more-games and icon-ad links, map doors and level pages. One test
 * instead starts the built console program twice as a child process with piped input, to show that
 * preferences kept in a file survive a restart.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : PlayTest
{
	const string Store = "https://play.google.com/store/apps/details?id=com.other.";

	[Fact]
	public void TheSplashInitsFacebookDropsTheLogoAndOpensHome ()
	{
		Load ("Splash");
		Assert.Contains ("[FB] Init", Output);
		// The logo is still shown 1.9 s in and is gone by 2.1 s. The scene then switches to Home
		// between 3.9 s and 4.1 s.
		Wait (1.9f);
		Assert.True (OnScreen ("Logo: [logo]"));
		Wait (0.2f);
		Assert.False (OnScreen ("Logo: [logo]"));
		Wait (1.8f);
		Assert.Equal ("Splash", Engine.sceneName);
		Wait (0.2f);
		Assert.Equal ("Home", Engine.sceneName);
		// Even with null arguments, this call must print the NoAds Interstitial event line.
		garlavio.ad.AdsMaster.ShowInterstitial (null, null);
		Assert.Contains ("[GA] t=event&ec=Ad&ea=NoAds%20Interstitial", Output);
	}

	/// <summary>
	/// Runs the console as a player does: the sound settings outlive the program, and Escape on
	/// Home ends it before the next command.
	/// </summary>
	[Fact]
	public void SoundSettingsOutliveTheProgramAndEscapeQuitsHome ()
	{
		// GetTempFileName creates an empty file, so it is deleted. The first run then starts with
		// no stored preferences instead of parsing empty text.
		string prefs = Path.GetTempFileName ();
		File.Delete (prefs);
		string first = Console ("--scene Home --prefs " + prefs, "click 2\nclick 3\nkey Escape\nwait 1\n");
		Assert.Contains ("[music-off]", first);
		// The echo of the wait command must be missing, which shows that Escape on Home ended the
		// program before it read the next command.
		Assert.DoesNotContain ("> wait 1", first);
		string second = Console ("--scene Home --prefs " + prefs, "");
		Assert.Contains ("[sound-off]", second);
		Assert.Contains ("Music: muted", second);
	}

	/// <summary>
	/// Closing standard input lets the program see the end of its commands. All output is read
	/// before WaitForExit, so a full output pipe cannot stall the child.
	/// </summary>
	static string Console (string args, string input)
	{
		var start = new ProcessStartInfo ("dotnet", Path.Combine (AppContext.BaseDirectory, "start.dll") + " " + args) {
			RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Path.GetTempPath ()
		};
		using Process process = Process.Start (start);
		process.StandardInput.Write (input);
		process.StandardInput.Close ();
		string output = process.StandardOutput.ReadToEnd ();
		process.WaitForExit ();
		return output;
	}

	[Fact]
	public void TheTogglesMuteTheMusicAndTheSound ()
	{
		// Both flags are set to true first, so the two clicks turn them off regardless of what an
		// earlier test left.
		SoundManager.EnableMusic = true;
		SoundManager.EnableSound = true;
		Home ();
		Click ("Music");
		Click ("Sound");
		Assert.True (Find<AudioSource> ("Music").mute);
		Assert.Equal (0, AudioListener.volume);
		Assert.Contains ("[sound-off]", Program.Screen ());
		Click ("Sound");
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void MoreGamesReportsTheClickThenOpensTheUrl ()
	{
		Home ();
		Click ("MoreGames");
		string url = Find<UrlClickerView> ("MoreGames").Url;
		// The click's event line must come before the OpenURL line. The lower bound of 0 also
		// fails the test when the event line is missing and IndexOf gives -1.
		int hit = Output.IndexOf ("[GA] t=event&ec=Other&ea=Clicked&el=" + Uri.EscapeDataString (url));
		Assert.InRange (hit, 0, Output.IndexOf ("[OpenURL] " + url));
	}

	[Fact]
	public void TheHomeIconOpensItsStoreAndIsNotPickedAgain ()
	{
		LoadAds ();
		Home ();
		Click ("IconAd");
		Assert.Contains ("[OpenURL] " + Store + "high", Output);
		Home ();
		Click ("IconAd");
		Assert.Contains ("[OpenURL] " + Store + "low", Output);
		Home ();
		Assert.Empty (Clickables ("IconAd"));
	}

	[Fact]
	public void DoorsShowLocksAndStarsAndOnlyOpenMapsOpenTheirLevels ()
	{
		// Maps 2, 3 and 7 are unlocked, and 4 stays locked. Map 3's 5 stars show in the total as
		// 5/72.
		foreach (int map in new[] { 2, 3, 7 }) {
			new Map (map).IsUnlocked = true;
		}
		new Map (3).GainStarsCount = 5;
		Home ("Play");
		Assert.True (OnScreen ("Stars: \"5/72\""));
		Assert.Contains ("Door 4: [door 4] tint RGBA(90, 90, 90, 255)", Program.Screen ());
		Assert.Equal (new Vector2 (1, 0.2f), Find<ScrollRect> ("Scroll").normalizedPosition);
		Assert.True (Find<Image> ("Door 3").transform.localScale.x > 1);
		Assert.Equal (1, Find<Image> ("Door 2").transform.localScale.x);
		// Locked door 4 opens no level page. Door 7 shows 12 levels once the 0.6 s wait has
		// passed.
		Click ("Door 4");
		Assert.Empty (Clickables ("Level"));
		Click ("Door 7");
		Wait (0.6f);
		Assert.Equal (12, Clickables ("Level").Length);
		Assert.True (Find<LevelsPagers> ("Pages").MapIndex == 7);
	}

	[Fact]
	public void LevelPagesOpenOnTheLastUnlockedLevelStayInBoundsAndOnlyUnlockedLevelsPlay ()
	{
		// Level 1 gets 3 stars and levels 2 to 12 get 1 each, which makes the 14 stars counted
		// below. Home then opens on the page holding level 13.
		for (int i = 1; i <= 12; i++) {
			new Level (1, i).Complete (i == 1 ? 3 : 1, 100);
		}
		Home ("Play", "Door 1");
		Assert.True (OnScreen ("Number: \"13\""));
		Assert.False (OnScreen ("Number: \"12\""));
		Click ("NextPage");
		Wait (0.6f);
		Assert.True (OnScreen ("Number: \"13\""));
		Assert.Equal (new[] { "( )", "(*)" }, Regex.Matches (Program.Screen (), "Dot: \"(.*)\"").Select (m => m.Groups [1].Value));
		// Clicks are zero-based, so index 1 on the second page is the level after 13. That level
		// is still locked, so the scene stays Home.
		Click ("Level", 1);
		Assert.Equal ("Home", Engine.sceneName);
		Click ("BackPage");
		Click ("BackPage");
		Wait (0.6f);
		Assert.True (OnScreen ("Number: \"1\""));
		Assert.Equal (14, Regex.Matches (Program.Screen (), "star-light").Count);
		// Index 11 on the first page is level 12. Clicking it passes through LoadingScreen and
		// reaches PlayScene after 0.1 s.
		Click ("Level", 11);
		Assert.Equal ("LoadingScreen", Engine.sceneName);
		Assert.Equal (12, GameController.Instance.PickedLevel.LevelIndex);
		Wait (0.1f);
		Assert.Equal ("PlayScene", Engine.sceneName);
	}

	[Fact]
	public void TheSampleShowsTheIconOnSpaceOnceAnAdIsLoaded ()
	{
		LoadAds ();
		Load ("CrossAdsSample");
		Wait (0.1f);
		Assert.Empty (Clickables ("IconAd"));
		// Ads are already loaded, but the icon only appears after Space triggers a refresh.
		Program.Command ("key Space");
		Assert.Contains ("[SampleCrossAdsIcon] Refresh", Output);
		Assert.Single (Clickables ("IconAd"));
	}
}
