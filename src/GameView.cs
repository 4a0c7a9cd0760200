/*
 * Drives the in-game HUD: it reads the GameManager and its WinningConditions, builds a target icon
 * for each active goal, then polls them every checkSpeed seconds to update moves, time, score,
 * star markers and goal counts. When the game state becomes GameOver the loop ends and OnGameOver
 * works out stars and win, records the result with GameController and opens the matching popup.
 * Combo events from JMFRelay spawn floating combo banners.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameView : MonoBehaviour {

	private GameManager GM;
	private WinningConditions WC;

	public Text ScoreLabel;
	public Text LevelLabel;
	public Slider ScoreMileStoneSlider;
	public Slider Star1Slider;
	public Slider Star2Slider;
	public Slider Star3Slider;
	public Image Star1Image;
	public Image Star2Image;
	public Image Star3Image;
	public Sprite LightStarSprite;
	private bool ReachStar1;
	private bool ReachStar2;
	private bool ReachStar3;
	public GameObject MovesBox;
	public Text MovesLabel;
	public GameObject TimeBox;
	public Text TimeLabel;
	private ItemIconLabel TreasureItem;
	public Sprite ShadedSprite;
	private ItemIconLabel ShadedItem;
	public Sprite TreasureSprite;
	public GameObject ItemIconLabelPrefab;
	public GameObject TargetScoreItemPrefab;
	public GameObject TargetBox;
	public Sprite[] BaseSkinCandy;
	private Dictionary<int, Image> CollectIconCandy = new Dictionary<int, Image> ();
	private Dictionary<int, Text> CollectNumberCandy = new Dictionary<int, Text> ();
	private Dictionary<int, bool> IsCompeletedCollectionCandy = new Dictionary<int, bool> ();
	public PauseGamePopup PauseGamePopup;
	public GameOverPopup GameOverPopup;
	public CompletePopup CompletePopup;

	public GameObject Combo1Prefab;
	public GameObject Combo2Prefab;
	public GameObject Combo3Prefab;
	public GameObject Combo4Prefab;
	public GameObject ComboContainer;

	void Awake () {
		GM = GameObject.FindGameObjectWithTag (Tags.GameManager).GetComponent<GameManager> ();
		WC = GM.gameObject.GetComponent<WinningConditions> ();
		// OnDestroy clears this single delegate slot when the view goes away.
		JMFRelay.OnEndComboListener = new JMFRelay.OnEndCombo (onEndComboListener);
	}

	void OnDestroy () {
		JMFRelay.OnEndComboListener = null;
	}

	/// <summary>
	/// Combo 3 picks Combo1, 4 to 5 Combo2, 6 to 7 Combo3, 8 or more Combo4; 2 or less shows
	/// nothing.
	/// </summary>
	private void onEndComboListener (int combo) {
		if (combo > 7) {
			MakeCombo (Combo4Prefab);
		} else if (combo > 5) {
			MakeCombo (Combo3Prefab);
		} else if (combo > 3) {
			MakeCombo (Combo2Prefab);
		} else if (combo > 2) {
			MakeCombo (Combo1Prefab);
		}
	}

	private void MakeCombo (GameObject prefab) {
		GameObject instance = Instantiate(prefab);
		// Passing false keeps the prefab's local layout inside the container instead of its world
		// position.
		instance.transform.SetParent (ComboContainer.transform, false);
	}
	
	// Use this for initialization
	void Start () {
		garlavio.ad.AdsMaster.ShowBanner(null);
		IntializeData ();
		StartCoroutine (UpdateStatus ());
	}

	private void IntializeData () {
		// Boxes and target items exist only for goals this level uses; UpdateStatus touches
		// ShadedItem and TreasureItem only under the same flags.
		MovesBox.SetActive (WC.isMaxMovesGame);
		TimeBox.SetActive (WC.isTimerGame);
		if (WC.isClearShadedGame) {
			GameObject instance = Instantiate(ItemIconLabelPrefab);
			instance.transform.SetParent(TargetBox.transform, false);
			ShadedItem = instance.GetComponent<ItemIconLabel>();
			ShadedItem.Icon.sprite = ShadedSprite;
		}
		LevelLabel.text = GameController.Instance.PickedLevel.LevelIndex + "";
		Star3Slider.value = 0.9f; // fraction of 3 stars (if we were to move the 3 star maker from 0 to 1)
		// The bar runs from 0 to milestone3/0.9, so the other markers scale alike. With milestones
		// 3000, 6000 and 9000 the bar ends at 10000, giving markers at 0.3, 0.6 and 0.9.
		Star2Slider.value = WC.scoreMilestone2 / (WC.scoreMilestone3 / Star3Slider.value);
		Star1Slider.value = WC.scoreToReach / (WC.scoreMilestone3 / Star3Slider.value);
		if (WC.isGetTypesGame) {
			// Only types within both the skin count and the active type count that need at least
			// one piece get an icon; UpdateStatus loops with the same tests, so its dictionary
			// lookups use only these keys.
			for (int i = 0; i < GM.pieceTypes[0].skin.Length && i < GM.NumOfActiveType; i++) {
				if (WC.numToGet[i] > 0) {
					GameObject instance = Instantiate(ItemIconLabelPrefab);
					instance.transform.SetParent(TargetBox.transform, false);
					ItemIconLabel it = instance.GetComponent<ItemIconLabel>();
					CollectIconCandy.Add(i, it.Icon);
					CollectNumberCandy.Add(i, it.Label);
					CollectIconCandy[i].sprite = BaseSkinCandy[i];
					IsCompeletedCollectionCandy[i] = false;
				}
			}
		}
		if (WC.isScoreGame && WC.scoreRequiredWin) {
			GameObject instance = Instantiate(TargetScoreItemPrefab);
			instance.transform.SetParent(TargetBox.transform, false);
			ItemTargetScore it = instance.GetComponent<ItemTargetScore>();
			it.Label.text = WC.scoreToReach.ToString();
		}
		if (WC.isTreasureGame) {
			GameObject instance = Instantiate(ItemIconLabelPrefab);
			instance.transform.SetParent(TargetBox.transform, false);
			TreasureItem = instance.GetComponent<ItemIconLabel>();
			TreasureItem.Icon.sprite = TreasureSprite;
		}
	}

	IEnumerator UpdateStatus() {
		// The check sits before each wait, so the first update is immediate and OnGameOver runs
		// once the state turns GameOver, at most checkSpeed seconds later.
		while ((GM.gameState != GameState.GameOver)) {
			if (WC.isMaxMovesGame) {
				int moves = Mathf.Max(0, WC.allowedMoves - GM.moves);
				MovesLabel.text = moves.ToString();
			}

			if (WC.isTreasureGame) {
				int num = Mathf.Max(0, WC.numOfTreasures - WC.treasuresCollected);
				TreasureItem.Label.text = num.ToString();
				// Testing the label's active state makes the tick swap and bounce happen once.
				if (num == 0 && TreasureItem.Label.gameObject.activeSelf) {
					TreasureItem.Label.gameObject.SetActive(false);
					TreasureItem.Tick.gameObject.SetActive(true);
					LeanTween.scale(TreasureItem.Tick.gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.5f).setEase (LeanTweenType.easeOutElastic).setLoopPingPong().setLoopCount(2);
				}
			}

			if (WC.isTimerGame) {
				float timeToDisplay = (WC.TimeGiven - WC.timeKeeper) > 0 ? WC.TimeGiven - WC.timeKeeper : 0;
				// Minutes get a leading zero below 600 s and seconds below 10: 125.4 s gives
				// 02:05, and 605 s gives 10:05.
				TimeLabel.text = (timeToDisplay >= 600 ? "" : "0") + ((int)(timeToDisplay / 60)).ToString ("n0") + ":" + ((timeToDisplay % 60) < 10 ? "0" : "") + ((int)(timeToDisplay % 60)).ToString ("n0");
			}

			if (WC.isClearShadedGame) {
				ShadedItem.Label.text = WC.shadesLeft.ToString();
				if (WC.shadesLeft == 0 && ShadedItem.Label.gameObject.activeSelf) {
					ShadedItem.Label.gameObject.SetActive(false);
					ShadedItem.Tick.gameObject.SetActive(true);
					LeanTween.scale(ShadedItem.Tick.gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.5f).setEase (LeanTweenType.easeOutElastic).setLoopPingPong().setLoopCount(2);
				}
			}

			ScoreLabel.text = GM.score.ToString();
			// Same scale as the markers: with milestone3 at 9000, a score of 4500 fills 0.45 of
			// the bar.
			ScoreMileStoneSlider.value = GM.score*Star3Slider.value/WC.scoreMilestone3;
			
			// Each ReachStar flag lights its star and plays the bounce once.
			if (!ReachStar1 && GM.score >= WC.scoreToReach) {
				Star1Image.sprite = LightStarSprite;
				LeanTween.scale(Star1Image.gameObject, new Vector3(2.0f, 2.0f, 2.0f), 0.5f).setEase (LeanTweenType.easeOutElastic).setLoopPingPong().setLoopCount(2);
				ReachStar1 = true;
			}
			
			if (!ReachStar2 && GM.score >= WC.scoreMilestone2) {
				Star2Image.sprite = LightStarSprite;
				LeanTween.scale(Star2Image.gameObject, new Vector3(2.0f, 2.0f, 2.0f), 0.5f).setEase (LeanTweenType.easeOutElastic).setLoopPingPong().setLoopCount(2);
				ReachStar2 = true;
			}
			
			if (!ReachStar3 && GM.score >= WC.scoreMilestone3) {
				Star3Image.sprite = LightStarSprite;
				LeanTween.scale(Star3Image.gameObject, new Vector3(2.0f, 2.0f, 2.0f), 0.5f).setEase (LeanTweenType.easeOutElastic).setLoopPingPong().setLoopCount(2);
				ReachStar3 = true;
			}
			

			if (WC.isGetTypesGame) {
				for (int i = 0; i < GM.pieceTypes[0].skin.Length && i < GM.NumOfActiveType; i++) {
					if (WC.numToGet[i] > 0) {
						int num = Mathf.Max(0, WC.numToGet[i] - GM.matchCount[i]);
						CollectNumberCandy[i].text = num.ToString();
						if (!IsCompeletedCollectionCandy[i] && GM.matchCount[i] >= WC.numToGet[i]) {
							CollectNumberCandy[i].gameObject.SetActive(false);
							// The tick is found on the ItemIconLabel of the label's parent, the
							// item created in IntializeData.
							Image tick = CollectNumberCandy[i].transform.parent.GetComponent<ItemIconLabel>().Tick;
							tick.gameObject.SetActive(true);
							IsCompeletedCollectionCandy[i] = true;
							CollectNumberCandy[i].color = new Color32(178, 255, 0, 255);
							LeanTween.scale(tick.gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.5f).setEase (LeanTweenType.easeOutElastic).setLoopPingPong().setLoopCount(2);
						}
					}
				}
			}
			yield return new WaitForSeconds(WC.checkSpeed);
		}
		OnGameOver ();
	}

	private void OnGameOver () {
		// Stars come from the highest threshold reached; 7000 against 3000, 6000 and 9000 gives 2.
		int stars = 0;
		// Win starts true and each goal that is both active and required can turn it false, so a
		// level with no required goals wins even with zero stars.
		bool win = true;
		if (GM.score >= WC.scoreMilestone3) {
			stars = 3;
		}
		else if (GM.score >= WC.scoreMilestone2) {
			stars = 2;
		}
		else if (GM.score >= WC.scoreToReach) {
			stars = 1;
		}
		if (WC.isScoreGame && WC.scoreRequiredWin && stars == 0) {
			win = false;
		}
		if (WC.isClearShadedGame && WC.shadesRequiredWin && WC.shadesLeft > 0) {
			win = false;
		}
		if (WC.isGetTypesGame && WC.typesRequiredWin && !WC.collectedAll) {
			win = false;
		}
		if (WC.isTreasureGame && WC.treasureRequiredWin && WC.numOfTreasures > WC.treasuresCollected) {
			win = false;
		}

		// CompleteGame returns the Level whose best and last scores the popups display.
		Level level = GameController.Instance.CompleteGame (win, stars, GM.score);
		if (win) {
			CompletePopup.Show(level, stars);
		}
		else {
			GameOverPopup.Show(level);
		}
	}

	public void OnClickedPauseGame () {
		PauseGamePopup.Show ();
	}
}
