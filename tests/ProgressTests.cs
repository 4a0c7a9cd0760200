/*
 * Checks the progress rules directly on Level, Map, GameController and SoundManager, without
 * loading a scene: how stars and scores are kept, what unlocks what, and when the music setting is
 * stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ProgressTests : PlayTest
{
	[Fact]
	public void StarsAddOnlyTheImprovementAndTheBestScoreFollowsAHigherLastScore ()
	{
		// Stars of 1, then 3, then 2 leave the map with 3, so only gains over the best count. The
		// last score still takes the later 500.
		new Level (2, 5).Complete (1, 900);
		new Level (2, 5).Complete (3, 1200);
		new Level (2, 5).Complete (2, 500);
		Assert.Equal (3, new Map (2).GainStarsCount);
		Level level = new Level (2, 5);
		Assert.Equal (3, level.GainStars);
		Assert.Equal (1200, level.BestScore);
		Assert.Equal (500, level.LastScore);
	}

	[Fact]
	public void ALevelUnlocksTheNextLevelAndAMapsFinalLevelTheNextMap ()
	{
		Assert.True (new Level (3, 1).IsUnlocked);
		Assert.False (new Level (1, 8).IsUnlocked);
		new Level (1, 7).Complete (1, 100);
		Assert.True (new Level (1, 8).IsUnlocked);
		Assert.Equal (8, new Map (1).LastUnlockedLevelIndex);
		Assert.False (new Map (2).IsUnlocked);
		// Completing level 24 unlocks map 2 but no level 25, and clearing map 1's flag has no
		// effect.
		new Level (1, 24).Complete (1, 100);
		Assert.True (new Map (2).IsUnlocked);
		Assert.False (new Level (1, 25).IsUnlocked);
		new Map (1).IsUnlocked = false;
		Assert.True (new Map (1).IsUnlocked);
	}

	[Fact]
	public void CompleteGameSavesAWinAndOnlyTheScoreOfALoss ()
	{
		GameController.Instance.PickLevel (new Level (3, 2));
		Level lost = GameController.Instance.CompleteGame (false, 2, 700);
		Assert.Equal (700, lost.LastScore);
		Assert.Equal (0, lost.GainStars);
		Assert.False (new Level (3, 3).IsUnlocked);
		GameController.Instance.CompleteGame (true, 2, 800);
		Assert.Equal (2, new Level (3, 2).GainStars);
		Assert.Equal (800, new Level (3, 2).BestScore);
		Assert.True (new Level (3, 3).IsUnlocked);
	}

	[Fact]
	public void MusicSettingIsSavedAndAnnouncedOnlyWhenItChanges ()
	{
		var heard = new List<bool> ();
		Action<bool> listener = heard.Add;
		// Music is turned on before subscribing, so the two false assignments make one change. The
		// finally unsubscribes from the static event.
		SoundManager.EnableMusic = true;
		SoundManager.onEnabledMusic += listener;
		try {
			SoundManager.EnableMusic = false;
			SoundManager.EnableMusic = false;
			Assert.Equal (new[] { false }, heard);
			Assert.Equal (0, PlayerPrefs.GetInt ("EnableMusic", 1));
		} finally {
			SoundManager.onEnabledMusic -= listener;
		}
	}
}
