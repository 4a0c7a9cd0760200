using UnityEngine;

public class PauseGamePopup : MonoBehaviour {
	public void Show () {
		BlockGame.Show ();
		this.gameObject.SetActive (true);
		this.gameObject.transform.localPosition = new Vector3 (0, -1000, 0);
		LeanTween.moveLocalY (this.gameObject, 0, 0.7f).setEase (LeanTweenType.easeOutElastic).setUseEstimatedTime (true);
	}
}
