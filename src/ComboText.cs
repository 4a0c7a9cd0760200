/*
 * Plays a one-shot combo banner: it pops in from zero scale, rises to local Y 150 and fades out,
 * then destroys itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ComboText : MonoBehaviour {
	
	private Image Text;
	// Use this for initialization
	void Start () {
		Text = this.GetComponent<Image> ();
		this.transform.localScale = Vector3.zero;
		LeanTween.scale (this.gameObject, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutBack);
		LeanTween.moveLocalY (this.gameObject, 150, 1.5f).setEase (LeanTweenType.easeInOutQuad);
		// The 0.5 s fade starts after 1 s, so it ends at 1.5 s, the moment the object is
		// destroyed.
		LeanTween.value (this.gameObject, 255, 0, 0.5f).setOnUpdate(onUpdateValue)
			.setDelay(1.0f);
		Destroy (this.gameObject, 1.5f);
	}

	private void onUpdateValue (float value) {
		Text.color = new Color32(255, 255, 255, (byte) value);
	}

	IEnumerator Test() {
		yield return new WaitForSeconds(5);
		LeanTween.scale(this.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack);
		LeanTween.moveLocalY(this.gameObject, 100, 1.2f).setDelay(0.3f).setEase(LeanTweenType.easeInSine);
		Destroy(this.gameObject, 1.5f);
	}
}
