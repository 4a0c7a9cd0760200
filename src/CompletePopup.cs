/*
 * Level-complete popup that dims the screen, reports the result, slides in from above and reveals
 * the earned stars one by one. The tween of the last earned star makes the shared end-game ad call
 * and sets openedInterstitial, so the buttons make that call only if it has not happened yet; with
 * zero stars no tween does this.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompletePopup : MonoBehaviour {
	public Image Star1;
	public Image Star2;
	public Image Star3;
	public Text BestScore;
	public Text Score;
	public GameObject NextButton;

	private bool openedInterstitial = false;
	public void Show (Level level, int stars) {
		openedInterstitial = false;
		MyGA.CompleteLevel (level, stars);
		BlockGame.Show ();
		Star1.gameObject.SetActive (stars > 0);
		if (Star1.gameObject.activeSelf) {
			Star1.transform.localScale = Vector3.zero;
			// Stars appear 0.5 s apart, with delays of 0.5, 1.0 and 1.5 s; for 2 stars the ad call
			// fires when the second finishes, about 1.5 s after Show.
			LTDescr tween = LeanTween.scale (Star1.gameObject, Vector3.one, 0.5f).setDelay (0.5f);
			if (stars == 1) {
				tween.setOnComplete(() => {
					GameOverPopup.ShowAdEndGame();
					openedInterstitial = true;
				});
			}
		}
		Star2.gameObject.SetActive (stars > 1);
		if (Star2.gameObject.activeSelf) {
			Star2.transform.localScale = Vector3.zero;
			LTDescr tween = LeanTween.scale (Star2.gameObject, Vector3.one, 0.5f).setDelay (1.0f);
			if (stars == 2) {
				tween.setOnComplete(() => {
					GameOverPopup.ShowAdEndGame();
					openedInterstitial = true;
				});
			}
		}
		Star3.gameObject.SetActive (stars > 2);
		if (Star3.gameObject.activeSelf) {
			Star3.transform.localScale = Vector3.zero;
			LTDescr tween = LeanTween.scale (Star3.gameObject, Vector3.one, 0.5f).setDelay (1.5f);
			if (stars == 3) {
				tween.setOnComplete(() => {
					GameOverPopup.ShowAdEndGame();
					openedInterstitial = true;
				});
			}
		}
		BestScore.text = level.BestScore.ToString ();
		Score.text = level.LastScore.ToString ();
		this.gameObject.SetActive (true);
		this.gameObject.transform.localPosition = new Vector3 (0, 1000, 0);
		NextButton.SetActive (!level.IsFinalLevel ());
		// Estimated time keeps the slide moving even when the time scale is zero.
		LeanTween.moveLocalY (this.gameObject, 0, 0.7f).setEase (LeanTweenType.easeOutElastic).setUseEstimatedTime (true);
	}
	
	public void Hide () {
		BlockGame.Dismiss ();
		LeanTween.moveLocalY (this.gameObject, 1000, 0.5f).setEase (LeanTweenType.easeInElastic).setUseEstimatedTime (true);
	}

	public void OnClickedNext () {
		if (!openedInterstitial) {
			GameOverPopup.ShowAdEndGame();
		}
		GameController.Instance.NextLevel ();
		Application.LoadLevel (MyScenes.Loading);
	}

	public void OnClickedReplay () {
		if (!openedInterstitial) {
			GameOverPopup.ShowAdEndGame();
		}
		Application.LoadLevel (MyScenes.Loading);
	}

	public void OnClickedMenu () {
		if (!openedInterstitial) {
			GameOverPopup.ShowAdEndGame();
		}
		// The banner is hidden only when leaving for the Home scene; Replay and Next keep it.
		garlavio.ad.AdsMaster.HideBanner();
		Application.LoadLevel (MyScenes.Home);
	}
}
