/*
 * Fills a grid with one LevelItem for each level of map MapIndex, from FromLevel to ToLevel
 * inclusive. It sets the grid's column count, and each item grows from zero scale to full size
 * over half a second.
 */
using UnityEngine;
public class PageView : MonoBehaviour {
	public int ColumnCount;
	public int MapIndex;
	public int FromLevel;
	public int ToLevel;
	public GameObject LevelItemPrefab;

	public string LevelScene;

	// Use this for initialization
	void Start () {

		this.GetComponent<UnityEngine.UI.GridLayoutGroup> ().constraintCount = ColumnCount;
		for (int level = FromLevel; level <= ToLevel; level++) {
			GameObject levelGO = Instantiate (LevelItemPrefab);
			LevelItem levelItem = levelGO.GetComponent<LevelItem> ();
			levelItem.Level = new Level (MapIndex, level);
			levelGO.transform.SetParent (this.transform);
			levelGO.transform.localScale = Vector3.zero;
			LeanTween.scale (levelGO, Vector3.one, .5f);
		}
	}
}
