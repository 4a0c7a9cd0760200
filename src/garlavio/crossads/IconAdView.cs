/*
 * Shows a cross-ad icon on a UI Image and opens the ad's store page when clicked. While enabled,
 * it listens for ads that finish loading. With autoRefresh on, it shows an ad at once and then
 * swaps in a fresh pick every refreshTime seconds. Each ad shown gets a new sprite, and the
 * previous sprite is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace garlavio.crossads
{
	
	[AddComponentMenu("GARLAVIO/Cross Ad/IconAdView")]
	public class IconAdView : MonoBehaviour
	{

		[Range (30, 300)]
		[SerializeField]
		float refreshTime = 30;
		[SerializeField]
		bool autoRefresh;
		[SerializeField]
		Image adImage;
		[SerializeField]
		Button adButton;
		[SerializeField]
		IconAdRatio ratio;

		public IconAdEvent onClicked;
		public IconAdEvent onLoaded;

		WaitForSeconds refreshAdWait;

		public bool HasAds {
			get {
				return null != ad;
			}
		}

		IconAd ad;

		/// <summary>
		/// The sprite made for the shown icon, destroyed when the next one replaces it.
		/// </summary>
		Sprite adSprite;

		void Awake ()
		{
			adButton.onClick.AddListener (HandleOnClicked);
			// The wait is built once here, so changing refreshTime later has no effect.
			refreshAdWait = new WaitForSeconds (refreshTime);
		}

		void HandleLoadedAd (IconAd ad)
		{
			// Only a view that has no ad yet reacts, so later images don't restart a cycle already
			// running.
			if (enabled && this.ad == null) {
				RestartUpdateAdTimer ();
			}
		}

		void RestartUpdateAdTimer ()
		{
			StopAllCoroutines ();
			if (autoRefresh) {
				StartCoroutine (UpdateAdTimer ());
			}
		}

		void HandleOnClicked ()
		{
			if(ad == null){
				return;
			}
			Application.OpenURL (ad.StoreUrl);
			// Marking the ad as clicked makes FindAdByRatio skip it from then on, across sessions.
			ad.IsClicked = true;
			if (onClicked != null) {
				onClicked.Invoke (ad);
			}
		}

		void OnEnable ()
		{
			RestartUpdateAdTimer ();
			CrossAd.onLoadedAd.AddListener (HandleLoadedAd);
		}

		private void OnDisable ()
		{
			CrossAd.onLoadedAd.RemoveListener (HandleLoadedAd);
			StopAllCoroutines ();
		}

		IEnumerator UpdateAdTimer ()
		{
			while (true) {
				ShowOrRefresh ();
				yield return refreshAdWait;
			}
		}

		public bool ShowOrRefresh ()
		{
			ad = CrossAd.FindAdByRatio (ratio);
			if (ad != null) {
				if (adSprite != null) {
					Destroy (adSprite);
				}
				adSprite = adImage.sprite = Sprite.Create (ad.texture, new Rect (0, 0, ad.texture.width, ad.texture.height), new Vector2 (0.5f, 0.5f));
				if (onLoaded != null) {
					onLoaded.Invoke (ad);
				}
				return true;
			} else {
				return false;
			}
		}

	}
}
