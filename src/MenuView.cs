/*
 * Switches the main menu between the home, map and level-list screens. Each button handler assigns
 * Screen, and its setter calls OnScreenChanged to activate only the matching screen object. That
 * call also shows one detail map on the level screen and refreshes the icon ad on the home screen.
 * The current screen and opened map are static, so they outlive any single MenuView instance, and
 * Start reapplies them.
 */
using UnityEngine;
using garlavio.crossads;

public class MenuView : MonoBehaviour {
	private static ScreenType _Screen;
	private ScreenType Screen {
		get { return _Screen; }
		set {
			_Screen = value;
			// Runs on every assignment, even when the value is unchanged, so reselecting a screen
			// redoes its setup, such as refreshing the ad.
			OnScreenChanged(value);
		}
	}
	[Header("Screens")]
	public GameObject HomeScreen;
	public GameObject MapScreen;
	public GameObject LevelsScreen;

	[Header("Maps")]
	public GameObject[] DetailMaps;

	static int OpendedMap = 1;

	public GameObject HomeButton;

	public IconAdView iconAd;

	// Use this for initialization

	void Start () {
		LeanTween.scale (HomeButton, new Vector3 (1.3f, 1.3f, 1.3f), 3).setLoopPingPong ().setEase (LeanTweenType.easeInOutQuad);

		GameController.Instance.Intialize ();
		// Start reapplies the stored screen here because assigning Screen is the only other path
		// that calls OnScreenChanged.
		OnScreenChanged (Screen);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ((Screen == ScreenType.Home) && Input.GetKeyDown (KeyCode.Escape) && !Application.isEditor)
		{
			// In builds, Escape on the home screen ends the process at once. In the editor the key
			// is ignored.
			System.Diagnostics.Process.GetCurrentProcess().Kill();
		}
	}

	private void OnScreenChanged(ScreenType screen) {
		HomeScreen.SetActive (screen == ScreenType.Home);
		MapScreen.SetActive (screen == ScreenType.Maps);
		LevelsScreen.SetActive (screen == ScreenType.Levels);

		if (screen == ScreenType.Levels) {
			// Only entry OpendedMap - 1 of DetailMaps is shown and the others are hidden.
			for (int i = 1; i <= DetailMaps.Length; i++) {
				DetailMaps [i - 1].SetActive (OpendedMap == i);
			}
		}

		if (screen == ScreenType.Home) {
			// The ad object stays hidden whenever ShowOrRefresh returns false.
			bool has_icon_ad = iconAd.ShowOrRefresh ();
			iconAd.gameObject.SetActive (has_icon_ad);
		}
	}
	
	
	public void OnClickedPlay(){
		Screen = ScreenType.Maps;
	}

	public void OnClickedBackToHome(){
		Screen = ScreenType.Home;
	}

	public void OnClickedBackToMap(){
		Screen = ScreenType.Maps;
	}
	public void OpenMap1(){
		OpendedMap = 1;
		Screen = ScreenType.Levels;
	}
	public void OpenMap2(){
		Map map = new Map (2);
		// Map 1 opens without an unlock check. A locked map returns here and leaves the current
		// screen and opened map unchanged.
		if (!map.IsUnlocked)
			return;
		OpendedMap = 2;
		Screen = ScreenType.Levels;
	}
	public void OpenMap3(){
		Map map = new Map (3);
		if (!map.IsUnlocked)
			return;
		OpendedMap = 3;
		Screen = ScreenType.Levels;
	}
	public void OpenMap4(){
		Map map = new Map (4);
		if (!map.IsUnlocked)
			return;
		OpendedMap = 4;
		Screen = ScreenType.Levels;
	}

	public void OpenMap5(){
		Map map = new Map (5);
		if (!map.IsUnlocked)
			return;
		OpendedMap = 5;
		Screen = ScreenType.Levels;
	}

	public void OpenMap6(){
		Map map = new Map (6);
		if (!map.IsUnlocked)
			return;
		OpendedMap = 6;
		Screen = ScreenType.Levels;
	}

	public void OpenMap7(){
		Map map = new Map (7);
		if (!map.IsUnlocked)
			return;
		OpendedMap = 7;
		Screen = ScreenType.Levels;
	}

	public void OpenMap8(){
		Map map = new Map (8);
		if (!map.IsUnlocked)
			return;
		OpendedMap = 8;
		Screen = ScreenType.Levels;
	}
}
