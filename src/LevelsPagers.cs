/*
 * Builds horizontally laid-out pages of level buttons for one map, with one toggle indicator per
 * page, and slides the row 1000 units per page to show the current one, starting on the page
 * holding the last unlocked level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsPagers : MonoBehaviour {
	public int MapIndex;
	public int RowPageSize;
	public int ColumnPageSize;
	public GameObject PagePrefab;
	public GameObject IndicatorContainer;
	public GameObject IndicatorPrefab;

	private Toggle[] Indicators;
	private int LevelsPerPage;
	private int PageCount;
	private int CurrentPage;

	// Use this for initialization
	void Start () {
		Map map = new Map (MapIndex);
		LevelsPerPage = RowPageSize * ColumnPageSize;
		// Ceiling division: 45 levels at 4 by 5, or 20 per page, gives 2 + 1 = 3 pages covering 1
		// to 20, 21 to 40 and 41 to 45.
		PageCount = map.LevelCount / LevelsPerPage + (map.LevelCount % LevelsPerPage == 0 ? 0 : 1);

		for (int i = 0; i < PageCount; i++) {
			GameObject obj = Instantiate (PagePrefab);
			obj.transform.SetParent(transform);
			obj.transform.localPosition = new Vector3(i * 1000, 0, 0);
			obj.transform.localScale = Vector3.one;
			PageView pageView = obj.GetComponent<PageView>();
			pageView.MapIndex = MapIndex;
			pageView.ColumnCount = ColumnPageSize;
			pageView.FromLevel = i * LevelsPerPage + 1;
			pageView.ToLevel = (i < PageCount - 1) ? pageView.FromLevel + LevelsPerPage - 1 : map.LevelCount;
		}

		Indicators = new Toggle[PageCount];
		for (int i = 0; i < PageCount; i++) {
			GameObject obj = Instantiate(IndicatorPrefab);
			obj.transform.SetParent(IndicatorContainer.transform);
			obj.transform.localScale = Vector3.one;
			Toggle toggle = obj.GetComponent<Toggle>();
			Indicators[i] = toggle;
		}

		// Same ceiling, minus one for a zero-based page: last unlocked level 21 with 20 per page
		// gives page 1, the second.
		CurrentPage = (map.LastUnlockedLevelIndex / LevelsPerPage + (map.LastUnlockedLevelIndex % LevelsPerPage == 0 ? 0 : 1)) - 1;
		UpdateIndicators ();
		LeanTween.moveLocalX (gameObject, CurrentPage * -1000, 0.1f);
	}

	public void NextPage () {
		// Bounded by the page count, so extra taps at either end do nothing.
		if (CurrentPage < PageCount - 1) {
			CurrentPage++;
			UpdateIndicators();
			LeanTween.moveLocalX(gameObject, CurrentPage * -1000, 0.5f);
		}
	}

	public void BackPage () {
		if (CurrentPage > 0) {
			CurrentPage--;
			UpdateIndicators();
			LeanTween.moveLocalX(gameObject, CurrentPage * -1000, 0.5f);
		}
	}

	private void UpdateIndicators () {
		for (int i = 0; i < PageCount; i++) {
			// Exactly one indicator is on, the current page's.
			Indicators[i].isOn = (CurrentPage == i);
		}
	}
}
