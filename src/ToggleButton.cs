/*
 * A Button that flips a checked flag on each click and swaps its Image between two sprites. Each
 * change raises onCheckedChange with the new value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

[RequireComponent (typeof (Button))]
[RequireComponent (typeof (Image))]
public class ToggleButton : MonoBehaviour {
	[SerializeField] Sprite onSprite;
	[SerializeField] Sprite offSprite;
	[SerializeField] bool _isChecked;
	public bool isChecked {
		get { return _isChecked; }
		set {
			// Setting the same value does nothing, so neither the sprite update nor the event
			// fires.
			if (value == _isChecked)
				return;
			_isChecked = value;
			UpdateSpriteByState ();
			onCheckedChange.Invoke(value);
		}
	}
	public OnCheckedChange onCheckedChange;

	private Button myButton;
	private Image myImage;

	private void Awake() {
		myButton = GetComponent<Button>();
		myImage  = GetComponent<Image>();

		myButton.onClick.AddListener(HandleClicked);
		// Shows the serialized initial state without raising the event.
		UpdateSpriteByState();
	}
	
	private void HandleClicked() {
		isChecked = !isChecked;
	}

	private void UpdateSpriteByState() {
		myImage.sprite = isChecked ? onSprite : offSprite;
	}
}

[Serializable]
public class OnCheckedChange:UnityEngine.Events.UnityEvent<bool> {
}
