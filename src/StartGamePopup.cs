/*
 * Lists the level's win targets in a popup and starts the game when Play is pressed. Start finds
 * the game manager, its WinningConditions and the game view by tag, then calls Show. Show blocks
 * input, slides the panel in and adds one numbered target row for each active condition.
 * OnClickedPlay lifts the block and starts the game only after the exit slide finishes.
 */
using UnityEngine;

public class StartGamePopup : MonoBehaviour {
	GameManager GM;
	WinningConditions WC;
	GameView GV;

	public GameObject Container;
	public GameObject TargetItemPrefab;

	public Sprite ShadesSprite;
	public Sprite TreasureSprite;

	// Use this for initialization
	void Start () {
		GM = GameObject.FindGameObjectWithTag (Tags.GameManager).GetComponent<GameManager>();
		WC = GM.gameObject.GetComponent<WinningConditions>();
		GV = GameObject.FindGameObjectWithTag (Tags.GameView).GetComponent<GameView>();

		Show ();

	}
	
	public void Show () {
		BlockGame.Show ();

		gameObject.SetActive (true);

		gameObject.transform.localPosition = new Vector3 (-1000, 0, 0);
		// The panel starts at x = -1000 and bounces in to 0 after half a second. Estimated time
		// keeps the slide from depending on the game's time scale.
		LeanTween.moveLocalX (gameObject, 0, 1)
			.setEase (LeanTweenType.easeOutBounce)
			.setUseEstimatedTime (true)
			.setDelay (0.5f);

		// Every block below shares this row counter, so rows are numbered in the order they are
		// added. For example, with score, shades and max-moves targets active, the rows read 1.,
		// 2. and 3.
		int i = 1;

		if (WC.isScoreGame && WC.scoreRequiredWin ) {
			GameObject itemGO = Instantiate (TargetItemPrefab);
			// Passing false keeps the prefab's local layout instead of preserving its world
			// position.
			itemGO.transform.SetParent (Container.transform, false);
			ItemTarget itemTarget = itemGO.GetComponent<ItemTarget> ();
			itemTarget.Icon.gameObject.SetActive (false);
			itemTarget.Number.text = (i++) + ".";
			itemTarget.Label.text = "Get " + WC.scoreToReach + " scores";
		}

		if (WC.isClearShadedGame) {
			GameObject itemGO = Instantiate (TargetItemPrefab);
			itemGO.transform.SetParent (Container.transform, false);
			ItemTarget itemTarget = itemGO.GetComponent<ItemTarget> ();
			itemTarget.Icon.sprite = ShadesSprite;
			itemTarget.Number.text = (i++) + ".";
			itemTarget.Label.text = "Eliminate " + WC.shadesLeft;
		}

		if (WC.isGetTypesGame) {
			// Only piece types that are both skinned and active are checked. Only those with a
			// positive count get a row.
			for (int key = 0; (key <  GM.pieceTypes [0].skin.Length) && (key < GM.NumOfActiveType); key++) {
				if(WC.numToGet[key] > 0){
					GameObject itemGO = Instantiate (TargetItemPrefab);
					itemGO.transform.SetParent (Container.transform, false);
					ItemTarget itemTarget = itemGO.GetComponent<ItemTarget> ();
					itemTarget.Icon.sprite = GV.BaseSkinCandy[key];
					itemTarget.Number.text = (i++) + ".";
					itemTarget.Label.text = "Collect " + WC.numToGet[key];
				}
			}
		}



		if (WC.isTreasureGame) {
			GameObject itemGO = Instantiate (TargetItemPrefab);
			itemGO.transform.SetParent (Container.transform, false);
			ItemTarget itemTarget = itemGO.GetComponent<ItemTarget> ();
			itemTarget.Icon.sprite = TreasureSprite;
			itemTarget.Number.text = (i++) + ".";
			itemTarget.Label.text = "Collect " + WC.numOfTreasures;
		}

		if (WC.isMaxMovesGame) {

			GameObject itemGO = Instantiate (TargetItemPrefab);
			itemGO.transform.SetParent (Container.transform, false);
			ItemTarget itemTarget = itemGO.GetComponent<ItemTarget> ();
			itemTarget.Icon.gameObject.SetActive (false);
			itemTarget.Number.text = (i++) + ".";
			itemTarget.Label.text = "Limited " + WC.allowedMoves.ToString () + " moves";
		}

		if (WC.isTimerGame) {
			GameObject itemGO = Instantiate (TargetItemPrefab);
			itemGO.transform.SetParent (Container.transform, false);
			ItemTarget itemTarget = itemGO.GetComponent<ItemTarget> ();
			itemTarget.Icon.gameObject.SetActive (false);
			itemTarget.Number.text = (i++) + ".";
			itemTarget.Label.text = "Limited " +  WC.TimeGiven.ToString () + " seconds";
		}
	}

	public void OnClickedPlay(){
		BlockGame.Dismiss ();
		LeanTween.moveLocalX (gameObject, 1000, .5f)
			.setEase (LeanTweenType.easeInQuad)
			.setUseEstimatedTime (true)
			.setOnComplete (() => {
				WC.startThisGame();
				MyGA.StartGame (GameController.Instance.PickedLevel);
			});
	}
}
