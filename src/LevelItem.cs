/*
 * Level button: Start draws the number, stars and lock from the Level set by code, and a click
 * opens the Loading scene for it unless it is locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour {
	public Image Background;
	public Text LevelLabel;
	public Image Star1;
	public Image Star2;
	public Image Star3;
	public Image Lock;
	public Sprite LightStar;
	public Sprite DarkStar;
	[HideInInspector]
	public Level Level;
	// Use this for initialization
	void Start () {
		LevelLabel.text = Level.LevelIndex + "";
		// A locked level shows only its lock icon.
		LevelLabel.gameObject.SetActive (Level.IsUnlocked);
		Star1.gameObject.SetActive (Level.IsUnlocked);
		Star2.gameObject.SetActive (Level.IsUnlocked);
		Star3.gameObject.SetActive (Level.IsUnlocked);
		Lock.gameObject.SetActive (!Level.IsUnlocked);
		if (Level.IsUnlocked) {
			// Stars light in order by GainStars: 2 gives light, light, dark.
			Star1.sprite = Level.GainStars > 0 ? LightStar : DarkStar;
			Star2.sprite = Level.GainStars > 1 ? LightStar : DarkStar;
			Star3.sprite = Level.GainStars > 2 ? LightStar : DarkStar;
		}
		// Locked buttons get a grey tint instead of white.
		Background.color = Level.IsUnlocked ? new Color32 (255, 255, 255, 255) : new Color32 (103, 103, 103, 255);
	}

	public void OnClickedButton () {
		if (!Level.IsUnlocked) {
			return;
		}
		GameController.Instance.PickLevel (Level);
		Application.LoadLevel (MyScenes.Loading);
	}
}
