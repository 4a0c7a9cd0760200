using System.Linq;
using garlavio.crossads;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds in code what each Unity scene of the game holds: the project's components with their
/// fields set as the Inspector would, buttons wired to their methods, and blank named placeholder
/// sprites for the art.
/// </summary>
public static class Scenes
{
	public static string CrossAdsUrl = "stubs/crossads/config.json";

	/// <summary>
	/// Registers the scenes, and sets the app's identifier as Unity's player settings would.
	/// </summary>
	public static void Register ()
	{
		Application.identifier = "com.example.match3";
		Engine.RegisterScene ("Splash", Splash);
		Engine.RegisterScene (MyScenes.Home, Home);
		Engine.RegisterScene (MyScenes.Loading, Loading);
		Engine.RegisterScene (MyScenes.Level, PlayScene);
		Engine.RegisterScene ("CrossAdsSample", CrossAdsSample);
	}

	static void Splash ()
	{
		Node ("SplashScreen", null).AddComponent<SplashScreen> ().Delay = 4;
		Node ("GAStarter", null).AddComponent<GAStarter> ();
		CrossAdLoader ();
		Picture ("Logo", null, "logo").gameObject.AddComponent<Destroy_Of_Time> ().time = 2;
	}

	static void Home ()
	{
		MenuView menu = Node ("Menu", null).AddComponent<MenuView> ();
		Transform home = (menu.HomeScreen = Node ("HomeScreen", menu.transform)).transform;
		Picture ("Title", home, "title");
		menu.HomeButton = Clickable ("Play", home, "Play", menu.OnClickedPlay).gameObject;
		SoundButtons (home);
		Button more = Clickable ("MoreGames", home, "More games", null);
		UrlClickerView url = more.gameObject.AddComponent<UrlClickerView> ();
		url.Url = "https://play.google.com/store/apps/developer?id=example";
		more.onClick.AddPersistentListener (url.OnClickedView);
		menu.iconAd = IconAd (home);

		menu.MapScreen = Node ("MapScreen", menu.transform, false);
		Transform content = Node ("Content", Node ("Scroll", menu.MapScreen.transform).AddComponent<ScrollRect> ().transform).transform;
		UnityAction[] openMap = { menu.OpenMap1, menu.OpenMap2, menu.OpenMap3, menu.OpenMap4, menu.OpenMap5, menu.OpenMap6, menu.OpenMap7, menu.OpenMap8 };
		for (int i = 1; i <= openMap.Length; i++) {
			Button door = Clickable ("Door " + i, content, null, openMap [i - 1]);
			DoorView view = door.gameObject.AddComponent<DoorView> ();
			view.MapId = i;
			view.BackgroundImage = door.GetComponent<Image> ();
			view.LockImage = Picture ("Lock", door.transform, "lock");
			view.StarsText = Label ("Stars", door.transform);
		}
		Clickable ("Back", menu.MapScreen.transform, "Back", menu.OnClickedBackToHome);

		menu.LevelsScreen = Node ("LevelsScreen", menu.transform, false);
		GameObject page = PagePrefab ();
		GameObject indicator = IndicatorPrefab ();
		menu.DetailMaps = openMap.Select ((open, i) => DetailMap (i + 1, menu.LevelsScreen.transform, page, indicator)).ToArray ();
		Clickable ("Back", menu.LevelsScreen.transform, "Back", menu.OnClickedBackToMap);
		Music ();
	}

	static GameObject DetailMap (int mapIndex, Transform parent, GameObject page, GameObject indicator)
	{
		GameObject map = Node ("Map " + mapIndex, parent, false);
		LevelsPagers pager = Node ("Pages", map.transform).AddComponent<LevelsPagers> ();
		pager.MapIndex = mapIndex;
		pager.RowPageSize = 3;
		pager.ColumnPageSize = 4;
		pager.PagePrefab = page;
		pager.IndicatorPrefab = indicator;
		pager.IndicatorContainer = Node ("Indicators", map.transform);
		Clickable ("BackPage", map.transform, "<", pager.BackPage);
		Clickable ("NextPage", map.transform, ">", pager.NextPage);
		return map;
	}

	static GameObject PagePrefab ()
	{
		GameObject item = Prefab ("Level");
		LevelItem level = item.AddComponent<LevelItem> ();
		level.Background = item.AddComponent<Image> ();
		level.Background.sprite = Art ("level");
		item.AddComponent<Button> ().onClick.AddPersistentListener (level.OnClickedButton);
		level.LevelLabel = Label ("Number", item.transform);
		level.Star1 = Picture ("Star1", item.transform, "star-dark");
		level.Star2 = Picture ("Star2", item.transform, "star-dark");
		level.Star3 = Picture ("Star3", item.transform, "star-dark");
		level.Lock = Picture ("Lock", item.transform, "lock");
		level.LightStar = Art ("star-light");
		level.DarkStar = Art ("star-dark");

		GameObject page = Prefab ("Page");
		page.AddComponent<GridLayoutGroup> ();
		page.AddComponent<PageView> ().LevelItemPrefab = item;
		return page;
	}

	static GameObject IndicatorPrefab ()
	{
		GameObject indicator = Prefab ("Indicator");
		indicator.AddComponent<Toggle> ();
		TextToggle text = indicator.AddComponent<TextToggle> ();
		text.TextOn = "(*)";
		text.TextOff = "( )";
		text.Text = Label ("Dot", indicator.transform);
		return indicator;
	}

	static void Loading ()
	{
		Label ("Loading", Node ("LoadingScreen", null).AddComponent<LoadingScreen> ().transform, "Loading...");
	}

	static void CrossAdsSample ()
	{
		CrossAdLoader ();
		IconAdView icon = IconAd (null);
		Node ("Sample", null).AddComponent<SampleCrossAdsIcon> ().iconAd = icon;
	}

	static void PlayScene ()
	{
		GameObject board = Node ("GameManager", null);
		board.tag = Tags.GameManager;
		GameManager gm = board.AddComponent<GameManager> ();
		Sprite[] skins = Enumerable.Range (1, 6).Select (i => Art ("piece" + i)).ToArray ();
		gm.pieceTypes = new[] { new PieceType { skin = skins } };
		gm.NumOfActiveType = 5;
		gm.matchCount = new int[6];
		WinningConditions wc = board.AddComponent<WinningConditions> ();
		wc.checkSpeed = 0.5f;
		wc.isScoreGame = wc.scoreRequiredWin = true;
		wc.scoreToReach = 1000;
		wc.scoreMilestone2 = 2000;
		wc.scoreMilestone3 = 3000;
		wc.isClearShadedGame = wc.shadesRequiredWin = true;
		wc.shadesLeft = 10;
		wc.isGetTypesGame = wc.typesRequiredWin = true;
		wc.numToGet = new[] { 10, 0, 15, 0, 0 };
		wc.isTreasureGame = true;
		wc.numOfTreasures = 2;
		wc.isMaxMovesGame = true;
		wc.allowedMoves = 20;
		wc.isTimerGame = true;
		wc.TimeGiven = 120;

		GameView view = Node ("HUD", null).AddComponent<GameView> ();
		view.gameObject.tag = Tags.GameView;
		Transform hud = view.transform;
		view.LevelLabel = Label ("Level", hud);
		view.ScoreLabel = Label ("Score", hud);
		view.ScoreMileStoneSlider = Node ("ScoreBar", hud).AddComponent<Slider> ();
		view.Star1Slider = Node ("Star1Marker", hud).AddComponent<Slider> ();
		view.Star2Slider = Node ("Star2Marker", hud).AddComponent<Slider> ();
		view.Star3Slider = Node ("Star3Marker", hud).AddComponent<Slider> ();
		view.Star1Image = Picture ("Star1", view.Star1Slider.transform, "star-dark");
		view.Star2Image = Picture ("Star2", view.Star2Slider.transform, "star-dark");
		view.Star3Image = Picture ("Star3", view.Star3Slider.transform, "star-dark");
		view.LightStarSprite = Art ("star-light");
		view.MovesBox = Node ("Moves", hud);
		view.MovesLabel = Label ("Count", view.MovesBox.transform);
		view.TimeBox = Node ("Time", hud);
		view.TimeLabel = Label ("Clock", view.TimeBox.transform);
		view.TargetBox = Node ("Goals", hud);
		view.ShadedSprite = Art ("shade");
		view.TreasureSprite = Art ("treasure");
		view.BaseSkinCandy = skins;
		GameObject goal = Prefab ("Goal");
		ItemIconLabel iconLabel = goal.AddComponent<ItemIconLabel> ();
		iconLabel.Icon = Picture ("Icon", goal.transform, null);
		iconLabel.Label = Label ("Count", goal.transform);
		iconLabel.Tick = Picture ("Tick", goal.transform, "tick");
		iconLabel.Tick.gameObject.SetActive (false);
		view.ItemIconLabelPrefab = goal;
		GameObject scoreGoal = Prefab ("ScoreGoal");
		scoreGoal.AddComponent<ItemTargetScore> ().Label = Label ("Score", scoreGoal.transform);
		view.TargetScoreItemPrefab = scoreGoal;
		view.ComboContainer = Node ("Combos", hud);
		GameObject[] combos = Enumerable.Range (1, 4).Select (i => Prefab ("Combo" + i)).ToArray ();
		foreach (GameObject combo in combos) {
			combo.AddComponent<Image> ().sprite = Art (combo.name);
			combo.AddComponent<ComboText> ();
		}
		view.Combo1Prefab = combos [0];
		view.Combo2Prefab = combos [1];
		view.Combo3Prefab = combos [2];
		view.Combo4Prefab = combos [3];
		Clickable ("Pause", hud, "Pause", view.OnClickedPauseGame);

		Image block = Picture ("BlockGame", null, null);
		block.color = new Color32 (0, 0, 0, 150);
		block.gameObject.AddComponent<BlockGame> ();

		StartGamePopup start = Node ("StartGamePopup", null).AddComponent<StartGamePopup> ();
		start.Container = Node ("Goals", start.transform);
		start.ShadesSprite = view.ShadedSprite;
		start.TreasureSprite = view.TreasureSprite;
		GameObject target = Prefab ("Goal");
		ItemTarget item = target.AddComponent<ItemTarget> ();
		item.Number = Label ("Number", target.transform);
		item.Icon = Picture ("Icon", target.transform, null);
		item.Label = Label ("Text", target.transform);
		start.TargetItemPrefab = target;
		Clickable ("Play", start.transform, "Play", start.OnClickedPlay);

		CompletePopup complete = view.CompletePopup = Node ("CompletePopup", null, false).AddComponent<CompletePopup> ();
		complete.Star1 = Picture ("Star1", complete.transform, "star-light");
		complete.Star2 = Picture ("Star2", complete.transform, "star-light");
		complete.Star3 = Picture ("Star3", complete.transform, "star-light");
		complete.BestScore = Label ("BestScore", complete.transform);
		complete.Score = Label ("Score", complete.transform);
		complete.NextButton = Clickable ("Next", complete.transform, "Next", complete.OnClickedNext).gameObject;
		Clickable ("Replay", complete.transform, "Replay", complete.OnClickedReplay);
		Clickable ("Menu", complete.transform, "Menu", complete.OnClickedMenu);

		GameOverPopup over = view.GameOverPopup = Node ("GameOverPopup", null, false).AddComponent<GameOverPopup> ();
		over.BestScore = Label ("BestScore", over.transform);
		over.Score = Label ("Score", over.transform);
		Clickable ("Replay", over.transform, "Replay", over.OnClickedReplay);
		Clickable ("Menu", over.transform, "Menu", over.OnClickedMenu);

		view.PauseGamePopup = Node ("PauseGamePopup", null, false).AddComponent<PauseGamePopup> ();
		SoundButtons (view.PauseGamePopup.transform);
		Music ();
	}

	static void CrossAdLoader ()
	{
		Node ("CrossAdLoader", null).AddComponent<CrossAdLoader> ().setting.configUrl = CrossAdsUrl;
	}

	static IconAdView IconAd (Transform parent)
	{
		Button button = Clickable ("IconAd", parent, null, null);
		IconAdView view = button.gameObject.AddComponent<IconAdView> ();
		Engine.SetField (view, "adImage", button.GetComponent<Image> ());
		Engine.SetField (view, "adButton", button);
		Engine.SetField (view, "autoRefresh", true);
		return view;
	}

	static void SoundButtons (Transform parent)
	{
		Toggle<SoundToggle> ("Sound", parent);
		Toggle<BGMToggle> ("Music", parent);
	}

	static void Toggle<T> (string name, Transform parent) where T : Component
	{
		GameObject go = Node (name, parent);
		ToggleButton toggle = go.AddComponent<ToggleButton> ();
		Engine.SetField (toggle, "onSprite", Art (name.ToLowerInvariant () + "-on"));
		Engine.SetField (toggle, "offSprite", Art (name.ToLowerInvariant () + "-off"));
		Engine.SetField (toggle, "_isChecked", true);
		go.AddComponent<T> ();
	}

	static void Music ()
	{
		GameObject music = Node ("Music", null);
		music.AddComponent<AudioSource> ();
		music.AddComponent<BGMControl> ();
	}

	static GameObject Node (string name, Transform parent, bool active = true)
	{
		var go = new GameObject (name);
		go.transform.SetParent (parent, false);
		go.SetActive (active);
		return go;
	}

	static GameObject Prefab (string name)
	{
		GameObject go = Node (name, null);
		Engine.MakePrefab (go);
		return go;
	}

	/// <summary>
	/// A blank placeholder for the art: a sprite that has only its name.
	/// </summary>
	static Sprite Art (string name)
	{
		return name == null ? null : new Sprite { name = name };
	}

	static Image Picture (string name, Transform parent, string sprite)
	{
		Image image = Node (name, parent).AddComponent<Image> ();
		image.sprite = Art (sprite);
		return image;
	}

	static Text Label (string name, Transform parent, string text = "")
	{
		Text label = Node (name, parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static Button Clickable (string name, Transform parent, string caption, UnityAction onClick)
	{
		Image image = Picture (name, parent, name.ToLowerInvariant ());
		Button button = image.gameObject.AddComponent<Button> ();
		if (onClick != null) {
			button.onClick.AddPersistentListener (onClick);
		}
		if (caption != null) {
			Label ("Caption", button.transform, caption);
		}
		return button;
	}
}
