/*
 * Binds a ToggleButton to SoundManager.EnableSound and applies it by muting or unmuting all audio
 * through AudioListener.volume.
 */
using UnityEngine;

[RequireComponent(typeof(ToggleButton))]
public class SoundToggle : MonoBehaviour {
	private ToggleButton myToggle;

	// Use this for initialization
	void Start () {
		myToggle = GetComponent<ToggleButton>();
		myToggle.isChecked = SoundManager.EnableSound;
		myToggle.onCheckedChange.AddListener(HandleCheckedChange);
		UpdateSoundState();
	}
	
	private void HandleCheckedChange(bool isChecked) {
		SoundManager.EnableSound = isChecked;
		UpdateSoundState();
	}
	
	private void UpdateSoundState() {
		// Volume 0 mutes every source; 1 restores full volume.
		AudioListener.volume = SoundManager.EnableSound ? 1 : 0;
	}
}
