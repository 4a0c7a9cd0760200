/*
 * Draws a map door from its Map's state: white or grey tint, the lock icon, and earned over
 * maximum stars, such as 12/45. The newest unlocked map, one whose successor is still locked,
 * pulses and scrolls the enclosing ScrollRect to its spot.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoorView : MonoBehaviour {
	public int MapId;
	public Image LockImage;
	public Image BackgroundImage;
	public Text StarsText;
	
	private Map Map;

	void Awake () {
		Map = new Map (MapId);
	}

	void Start () {
		
		BackgroundImage.color = Map.IsUnlocked ? new Color32 (255, 255, 255, 255) : new Color32 (90, 90, 90, 255);
		LockImage.gameObject.SetActive (!Map.IsUnlocked);
		StarsText.gameObject.SetActive (Map.IsUnlocked);
		StarsText.text = Map.GainStarsCount + "/" + Map.MaxStars;
		if (Map.IsUnlocked && !new Map(MapId+1).IsUnlocked) {
			LeanTween.scale(BackgroundImage.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 1.0f).setLoopPingPong().setEase(LeanTweenType.easeInOutQuad);
			// The ScrollRect sits two levels up; ids other than 1 to 5 leave the scroll position
			// unchanged.
			ScrollRect scrollRect = transform.parent.parent.gameObject.GetComponent<ScrollRect>();
			if (MapId == 5) {
				scrollRect.normalizedPosition = new Vector3(1f, 0.6f, 0f);
			}
			else if (MapId == 4) {
				scrollRect.normalizedPosition = new Vector3(1f, 0.4f, 0f);
			}
			else if (MapId == 3) {
				scrollRect.normalizedPosition = new Vector3(1f, 0.2f, 0f);
			}
			else if (MapId == 2) {
				scrollRect.normalizedPosition = new Vector3(1f, 0f, 0f);
			}
			else if (MapId == 1) {
				scrollRect.normalizedPosition = new Vector3(1f, 0f, 0f);
			}

		}
	}
}
