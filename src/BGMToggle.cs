/*
 * Binds a ToggleButton to the music setting: the button starts showing the saved value, and each
 * change by the user writes it back.
 */
using UnityEngine;

[RequireComponent (typeof(ToggleButton))]
public class BGMToggle : MonoBehaviour
{


	ToggleButton myToggle;

	void Start ()
	{
		myToggle = GetComponent<ToggleButton> ();
		myToggle.isChecked = SoundManager.EnableMusic;
		myToggle.onCheckedChange.AddListener (HandleCheckedChange);
	}

	void HandleCheckedChange (bool isChecked)
	{
		SoundManager.EnableMusic = isChecked;
	}
}
