/*
 * Shows and hides a full-screen black Image as a dimming overlay behind popups, through static
 * Show and Dismiss that other scripts call. Awake registers the single instance and OnDestroy
 * clears it; without an instance, calls only record the wanted state.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockGame : MonoBehaviour {

	private static Image Instance;
	private static bool Visibility = false;

	void Awake () {
		Instance = this.gameObject.GetComponent<Image>();
		Visibility = Instance.gameObject.activeSelf;
		UpdateVisibility();
	}
	
	public static void Show () {
		Visibility = true;
		if (Instance != null) {
			UpdateVisibility();
		}
	}

	public static void Dismiss () {
		Visibility = false;
		if (Instance != null) {
			UpdateVisibility();
		}
	}

	void OnDestroy () {
		Instance = null;
	}

	private static void UpdateVisibility () {
		// Only a change starts a fade, so repeated Show or Dismiss calls do not restart it.
		if (Visibility != Instance.gameObject.activeSelf) {
			if (Visibility) {
				Instance.gameObject.SetActive(Visibility);
				Instance.color = new Color32(0, 0, 0, 0);
				LeanTween.value(Instance.gameObject, 0, 150, 1.0f).setOnUpdate((float value) => {
					Instance.color = new Color32(0, 0, 0, (byte) value);
				}).setOnComplete(() => {
					Instance.color = new Color32(0, 0, 0, 150);
				}).setIgnoreTimeScale(true);
			}
			else {
				// The object is deactivated only after alpha has faded to 0.
				LeanTween.value(Instance.gameObject, 150, 0, 1.0f).setOnUpdate((float value) => {
					Instance.color = new Color32(0, 0, 0, (byte) value);
				}).setOnComplete(() => {
					Instance.gameObject.SetActive(Visibility);
				}).setIgnoreTimeScale(true);
			}
		}
	}
}
