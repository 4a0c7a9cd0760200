/*
 * Level-failed popup that dims the screen, reports the loss and slides up from below; when the
 * slide ends it makes the end-game ad call, and the buttons make that call only if it has not
 * happened yet.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverPopup : MonoBehaviour {
	public Text BestScore;
	public Text Score;
	/// <summary>
	/// Static, so it is shared with CompletePopup and alternates across every ShowAdEndGame call:
	/// true shows an interstitial and flips to false, and the next call skips and flips it back.
	/// </summary>
	public static bool showInterstitialToggle = true;

	private bool openedInterstitial = false;
	public void Show (Level level) {
		openedInterstitial = false;
		BlockGame.Show ();
		MyGA.GameOverLevel (level);
		BestScore.text = level.BestScore.ToString ();
		Score.text = level.LastScore.ToString ();
		this.gameObject.SetActive (true);
		this.gameObject.transform.localPosition = new Vector3 (0, -1000, 0);
		LeanTween.moveLocalY (this.gameObject, 0, 0.7f).setEase (LeanTweenType.easeOutElastic).setUseEstimatedTime (true)
			.setOnComplete(() => {
			ShowAdEndGame();
			openedInterstitial = true;
		});
	}

	public static void ShowAdEndGame() {
		if (showInterstitialToggle) {
			garlavio.ad.AdsMaster.ShowInterstitial(null, null);
		}
		showInterstitialToggle = !showInterstitialToggle;
	}
	
	public void Hide () {
		if (!openedInterstitial) {
			ShowAdEndGame();
		}
		BlockGame.Dismiss ();
		LeanTween.moveLocalY (this.gameObject, 1000, 0.5f).setEase (LeanTweenType.easeInElastic).setUseEstimatedTime (true);
	}

	public void OnClickedReplay () {
		if (!openedInterstitial) {
			ShowAdEndGame();
		}
		Application.LoadLevel (MyScenes.Loading);
	}

	public void OnClickedMenu () {
		if (!openedInterstitial) {
			ShowAdEndGame();
		}
		garlavio.ad.AdsMaster.HideBanner();
		Application.LoadLevel (MyScenes.Home);
	}
}
