/*
 * Holds the music and sound on/off settings, read from PlayerPrefs on first access and defaulting
 * to on. Each setter saves the value and raises its event only when the value changes.
 */
using System;
using UnityEngine;

public class SoundManager
{

	static bool? _EnableMusic;

	public static event Action<bool> onEnabledMusic;

	public static bool EnableMusic {
		get {
			if (_EnableMusic == null)
				_EnableMusic = PlayerPrefs.GetInt ("EnableMusic", 1) == 1;
			return _EnableMusic.Value;
		}

		set {
			// Because the comparison uses the nullable field, a set that comes before any read
			// still saves, since null never equals a bool.
			if (value == _EnableMusic)
				return;
			_EnableMusic = value;
			PlayerPrefs.SetInt ("EnableMusic", _EnableMusic.Value ? 1 : 0);
			if (onEnabledMusic != null) {
				onEnabledMusic (value);
			}
		}
	}


	static bool? _EnableSound;

	public static event Action<bool> onEnabledSound;

	public static bool EnableSound {
		get {
			if (_EnableSound == null)
				_EnableSound = PlayerPrefs.GetInt ("EnableSound", 1) == 1;
			return _EnableSound.Value;
		}

		set {
			if (value == _EnableSound)
				return;
			_EnableSound = value;
			PlayerPrefs.SetInt ("EnableSound", _EnableSound.Value ? 1 : 0);
			if (onEnabledSound != null) {
				onEnabledSound (value);
			}
		}
	}
}
