/*
 * One map and its saved progress: its unlocked state, latest unlocked level and earned star count,
 * each read from and written straight to PlayerPrefs without caching.
 */
using UnityEngine;

public class Map
{
	public readonly int Index;
	public readonly int MaxStars;

	public Map (int Index)
	{
		this.Index = Index;
		// Three stars per level, so 24 levels give 72.
		MaxStars = LevelCount * 3;
	}

	public bool IsUnlocked {
		get {
			// Map 1 is open whatever the saved data says.
			if (Index == 1) {
				return true;
			}
			return PlayerPrefs.GetInt ("Map" + Index + "IsUnlocked", 0) == 1;
		}
		set {
			PlayerPrefs.SetInt ("Map" + Index + "IsUnlocked", value ? 1 : 0);
		}
	}

	public int LastUnlockedLevelIndex {
		get {
			return PlayerPrefs.GetInt ("Map" + Index + "_LastUnlockedLevelIndex", 1);
		}
		set {
			PlayerPrefs.SetInt ("Map" + Index + "_LastUnlockedLevelIndex", value);
		}
	}

	public int LevelCount {
		get {
			if (Index == 1) {
				return 24;
			}
			if (Index == 2) {
				return 24;
			}
			if (Index == 3) {
				return 24;
			}
			if (Index == 4) {
				return 24;
			}
			if (Index == 5) {
				return 24;
			}
			if (Index == 6) {
				return 24;
			}
			if (Index == 7) {
				return 24;
			}
			if (Index == 8) {
				return 24;
			}
			// Any index outside 1 to 8 has no levels, which also makes its MaxStars 0.
			return 0;
		}
	}

	public int GainStarsCount {
		get {
			return PlayerPrefs.GetInt ("Map" + Index + "_GainStarsCount", 0);
		}
		set {
			PlayerPrefs.SetInt ("Map" + Index + "_GainStarsCount", value);
		}
	}
}
