/*
 * One level of one map, with its progress kept in PlayerPrefs under keys prefixed by map and level
 * index. Each value is read lazily and cached. Completing a level adds any new stars to the map
 * total, records the score, and unlocks the next level or, after the map's last level, the next
 * map.
 */
using UnityEngine;

public class Level
{
	public readonly int MapIndex;
	public readonly int LevelIndex;

	private bool? _IsUnlocked;

	/// <summary>
	/// A value of -1 means not yet read; the getter reloads any negative value.
	/// </summary>
	private long _BestScore = -1;

	private long _LastScore = -1;
	private int _GainStars = -1;

	public Level (int MapIndex, int LevelIndex)
	{
		this.MapIndex = MapIndex;
		this.LevelIndex = LevelIndex;
	}

	private string Key {
		// Example: map 2, level 5 gives "2-5_", so its best score is stored under "2-5_BestScore".
		get { return MapIndex + "-" + LevelIndex + "_"; }
	}

	private Map Map {
		get { return new Map (MapIndex); }
	}

	public long BestScore {
		get {
			if (_BestScore < 0) {
				_BestScore = long.Parse (PlayerPrefs.GetString (Key + "BestScore", "0"));
			}
			return _BestScore;
		}
		set {
			if (BestScore != value) {
				_BestScore = value;
				PlayerPrefs.SetString (Key + "BestScore", _BestScore.ToString ());
			}
		}
	}

	public long LastScore {
		get {
			if (_LastScore < 0) {
				_LastScore = long.Parse (PlayerPrefs.GetString (Key + "LastScore", "0"));
			}
			return _LastScore;
		}
		set {
			if (LastScore != value) {
				_LastScore = value;
				PlayerPrefs.SetString (Key + "LastScore", _LastScore.ToString ());
				// A new score above the best also raises the best.
				if (LastScore > BestScore) {
					BestScore = LastScore;
				}
			}
		}
	}

	public bool IsUnlocked { 
		get {
			if (_IsUnlocked == null)
				_IsUnlocked = PlayerPrefs.GetInt (Key + "IsUnlocked", LevelIndex == 1 ? 1 : 0) == 1;
			return _IsUnlocked.Value;
		}
		set {
			if (IsUnlocked != value) {
				_IsUnlocked = value;
				PlayerPrefs.SetInt (Key + "IsUnlocked", _IsUnlocked.Value ? 1 : 0);
				if (value) {
					// Unlocking also records this level as the map's latest unlocked one.
					Map.LastUnlockedLevelIndex = LevelIndex;
				}
			}
		}
	}

	public int GainStars {
		get {
			if (_GainStars < 0) {
				_GainStars = PlayerPrefs.GetInt (Key + "GainStars", 0);
			}
			return _GainStars;
		}
		set {
			if (GainStars <= value) {
				_GainStars = value;
				PlayerPrefs.SetInt (Key + "GainStars", _GainStars);
			}
		}
	}


	public void Complete (int stars, long score)
	{

		if (stars > GainStars) {
			// Example: with 1 star saved and 3 now earned, 2 is added to the map total, so a
			// replay counts only the improvement.
			Map.GainStarsCount = Map.GainStarsCount + (stars - GainStars);
			GainStars = stars;
		}
		LastScore = score;
		if (!IsFinalLevel ()) {
			Level NextLevel = new Level (MapIndex, LevelIndex + 1);
			if (!NextLevel.IsUnlocked) {
				NextLevel.IsUnlocked = true;
			}
		} else {
			Map NextMap = new Map (MapIndex + 1);
			if (!NextMap.IsUnlocked) {
				NextMap.IsUnlocked = true;
			}
		}
	}

	public void Fail (long score)
	{
		LastScore = score;
	}

	public bool IsFinalLevel ()
	{
		return LevelIndex >= Map.LevelCount;
	}
}
