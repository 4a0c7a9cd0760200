/*
 * Drives the Level scene with console commands and checks the screen text, the analytics and ad
 * lines in Output, and the progress saved in PlayerPrefs. PlayLevel reaches a running game and
 * shapes its board with set commands. UseAllMoves then ends that game so the popup that follows
 * can be checked.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlaySceneTests : PlayTest
{
	/// <summary>
	/// Board settings that bring a level to a win with 3200 points; the winning tests pass them to
	/// PlayLevel.
	/// </summary>
	static readonly string[] AllGoals = { "score 3200", "matchCount 0 10", "matchCount 2 15", "shadesLeft 0" };

	/// <summary>
	/// Picks the level, waits for the goals popup and presses Play; then the board sets its state.
	/// </summary>
	static void PlayLevel (int map, int level, params string[] board)
	{
		// The two-second wait lets the goals popup open so its Play button exists. The set
		// commands run only after the game has started.
		GameController.Instance.PickLevel (new Level (map, level));
		Load (MyScenes.Level);
		Wait (2);
		Click ("Play");
		Wait (1);
		foreach (string set in board) {
			Program.Command ("set " + set);
		}
	}

	static void UseAllMoves ()
	{
		// Setting moves to 20 reaches the 20-move limit that the level 1-1 popup lists. The
		// 3-second wait lets the end popup open before its buttons are read.
		Wait (0.6f);
		Program.Command ("set moves 20");
		Wait (3);
	}

	static int Interstitials {
		// This count covers the whole test, because Output is cleared only when each test starts.
		get { return Regex.Matches (Output, "interstitial requested").Count; }
	}

	[Fact]
	public void TheGoalsPopupListsEveryGoalAndPlayStartsTheGame ()
	{
		GameController.Instance.PickLevel (new Level (1, 1));
		Load (MyScenes.Level);
		Wait (2);
		string[] goals = Regex.Matches (Program.Screen (), "(Number|Text): \"(.*)\"").Select (m => m.Groups [2].Value).ToArray ();
		Assert.Equal (new[] { "1.", "Get 1000 scores", "2.", "Eliminate 10", "3.", "Collect 10", "4.", "Collect 15", "5.", "Collect 2", "6.", "Limited 20 moves", "7.", "Limited 120 seconds" }, goals);
		Assert.Equal (GameState.NotStarted, Find<GameManager> ("GameManager").gameState);
		Click ("Play");
		Wait (1.1f);
		Assert.Equal (GameState.Playing, Find<GameManager> ("GameManager").gameState);
		Assert.Contains ("[GA] t=event&ec=Level&ea=Start%201-1", Output);
		Assert.DoesNotContain ("BlockGame", Program.Screen ());
		Assert.Empty (Clickables ("Play"));
	}

	[Fact]
	public void TheHudFollowsTheBoardAndShowsCombos ()
	{
		PlayLevel (2, 3, "score 2100", "moves 4", "matchCount 0 12", "shadesLeft 0");
		Wait (2);
		string screen = Program.Screen ();
		Assert.Contains ("[Ads] banner shown", Output);
		foreach (string line in new[] { "Level: \"3\"", "Count: \"16\"", "Score: \"2100\"", "ScoreBar: slider 0.63", "Star2: [star-light]", "Star3: [star-dark]", "Score: \"1000\"" }) {
			Assert.Contains (line, screen);
		}
		// About three seconds have run since Play, so a two-minute clock reads about 01:57; the
		// range allows for frame timing.
		Assert.Matches ("Clock: \"01:5[5-7]\"", screen);
		Assert.Equal (2, Regex.Matches (screen, "Tick: \\[tick\\]").Count);
		Program.Command ("set timeKeeper 109");
		// Each reading across forty 0.05 s steps must keep the mm:ss form, with seconds from 00 to
		// 59.
		for (int frame = 0; frame < 40; frame++) {
			Wait (0.05f);
			Assert.Matches ("Clock: \"\\d\\d:[0-5]\\d\"\n", Program.Screen ());
		}
		// A combo of 2 shows no label, and combos of 3 to 8 show Combo1 to Combo4. Each label must
		// be gone after 1.5 s.
		foreach (var combo in new[] { (2, ""), (3, "Combo1"), (5, "Combo2"), (7, "Combo3"), (8, "Combo4") }) {
			Program.Command ("combo " + combo.Item1);
			Wait (0.1f);
			Assert.Equal (combo.Item2, Regex.Match (Program.Screen (), "Combo\\d").Value);
			Wait (1.5f);
			Assert.DoesNotMatch ("Combo\\d", Program.Screen ());
		}
	}

	[Fact]
	public void PauseShowsThePopupWithTheSoundToggles ()
	{
		PlayLevel (1, 1);
		Click ("Pause");
		Wait (1);
		Assert.Single (Clickables ("Sound"));
		Assert.Contains ("BlockGame", Program.Screen ());
	}

	[Fact]
	public void AWinIsSavedAndShownAndNextPlaysTheNextLevel ()
	{
		PlayLevel (1, 5, AllGoals);
		UseAllMoves ();
		Assert.Contains ("[GA] t=event&ec=Level&ea=Complete%201-5&cd1=1-5&cd2=Completed&cd3=1-5&cm1=3&ev=1", Output);
		Assert.Equal (3, new Level (1, 5).GainStars);
		Assert.True (new Level (1, 6).IsUnlocked);
		Assert.Contains ("BestScore: \"3200\"", Program.Screen ());
		Assert.Equal (3, Regex.Matches (Program.Screen (), "Star\\d: \\[star-light\\]").Count - 3);
		Click ("Next");
		Wait (0.2f);
		Assert.Equal (MyScenes.Level, Engine.sceneName);
		Assert.Equal (6, GameController.Instance.PickedLevel.LevelIndex);
	}

	[Fact]
	public void AMissedRequiredGoalLosesEvenWithStarsAndAnUnrequiredOneDoesNot ()
	{
		PlayLevel (1, 2, "score 3200", "matchCount 0 10", "shadesLeft 0");
		UseAllMoves ();
		Assert.Contains ("ea=Fail%201-2", Output);
		Assert.Empty (Clickables ("Next"));
		Assert.Equal (0, new Level (1, 2).GainStars);
		Assert.Equal (3200, new Level (1, 2).LastScore);
		Assert.False (new Level (1, 3).IsUnlocked);
		Click ("Replay");
		Wait (0.2f);
		PlayLevel (1, 2, AllGoals.Append ("treasuresCollected 0").ToArray ());
		UseAllMoves ();
		Assert.True (new Level (1, 3).IsUnlocked);
	}

	[Fact]
	public void AMapsFinalLevelHidesNextAndMenuReturnsToItsLevels ()
	{
		// The map's levels screen is opened before playing, so Menu returns there.
		new Level (1, 24).IsUnlocked = true;
		Home ("Play", "Door 1");
		PlayLevel (1, 24, AllGoals);
		UseAllMoves ();
		Assert.Empty (Clickables ("Next"));
		Assert.True (new Map (2).IsUnlocked);
		Click ("Menu");
		Assert.Contains ("[Ads] banner hidden", Output);
		Wait (0.7f);
		Assert.Equal (MyScenes.Home, Engine.sceneName);
		Assert.True (OnScreen ("Star3: [star-light]"));
	}

	[Fact]
	public void TheInterstitialShowsOnEveryOtherPopup ()
	{
		Load ("Splash");
		Wait (0.1f);
		// The first loss requests an interstitial and logs NoAds. The win's Replay requests none,
		// and the next loss's Menu requests the second.
		GameOverPopup.showInterstitialToggle = true;
		PlayLevel (4, 1);
		UseAllMoves ();
		Assert.Equal (1, Interstitials);
		Assert.Contains ("[GA] t=event&ec=Ad&ea=NoAds%20Interstitial", Output);
		PlayLevel (4, 1, AllGoals);
		UseAllMoves ();
		Click ("Replay");
		Assert.Equal (1, Interstitials);
		PlayLevel (4, 1);
		UseAllMoves ();
		Click ("Menu");
		Assert.Equal (2, Interstitials);
	}
}
