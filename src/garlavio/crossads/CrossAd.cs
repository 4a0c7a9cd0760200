/*
 * Downloads a remote cross-promotion config on a game object that lasts for the whole run, then
 * prepares its icon ads and hands them out. After download, the config drops inactive ads, ads
 * with no store URL and ads pointing at this app. It sorts by priority when the config asks for
 * that, then starts one image download per ad. Each finished image raises onLoadedAd.
 * FindAdByRatio picks among ads that have an image and were never clicked. A failed download tries
 * again after 90 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace garlavio.crossads
{
	public class CrossAd : MonoBehaviour
	{
		private static CrossAd instance;
		private static CrossAdSetting setting;

		public static IconAdEvent onLoadedAd = new IconAdEvent ();

		private static IconAdsConfig loadedAdConfig;

		private WaitForSeconds delayReloadfile;

		public CrossAd ()
		{
		}


		public static void Initialize (CrossAdSetting setting)
		{
			// A second call keeps the first setting and does nothing.
			if (instance != null) {
				return;
			}
			CrossAd.setting = setting;
			var gameObject = new GameObject ("CrossAd");
			instance = gameObject.AddComponent<CrossAd> ();
			instance.OnInitialize ();
			// The object survives scene loads, so its coroutines keep running.
			DontDestroyOnLoad (gameObject);
		}

		void OnInitialize ()
		{
			delayReloadfile = new WaitForSeconds (90);
			StartCoroutine (LoadConfigTask ());
		}

		IEnumerator LoadConfigTask (bool reload = false)
		{
			if (reload) {
				// Only retries wait, using the shared 90-second delay.
				yield return delayReloadfile;
			}
			var www = new WWW (setting.configUrl);
			yield return www;
			if (www.error == null) {
				try {
					loadedAdConfig = JsonUtility.FromJson<IconAdsConfig> (www.text);
					OnLoadedConfig ();
				} catch (Exception e) {
					// A config that fails to parse is only logged and is not retried.
					CLog.Warn (this, "Convert config error:" + e.Message);
				}

			} else {
				// Each retry is a new coroutine started from the failed one.
				StartCoroutine (LoadConfigTask (true));
			}
			www.Dispose ();
		}

		/// <summary>
		/// A scratch list reused between calls and cleared after each pick.
		/// </summary>
		static List<IconAd> tempAds = new List<IconAd> ();

		public static IconAd FindAdByRatio (IconAdRatio ratio = IconAdRatio.R1x1)
		{
			if (loadedAdConfig == null) {
				return null;
			}
			for (int i = 0; i < loadedAdConfig.ads.Count; i++) {
				var ad = loadedAdConfig.ads [i];
				if (ad.IsAvailable && ad.Ratio == ratio) {
					tempAds.Add (ad);
				}
			}
			if (tempAds.Count > 0) {
				IconAd adSelected = null;
				// The other mode takes the first match; in priority mode, OnLoadedConfig has
				// already sorted the list highest priority first.
				if (loadedAdConfig.pickAdMode == PickMode.Random) {
					adSelected = tempAds [UnityEngine.Random.Range (0, tempAds.Count)];
				} else {
					adSelected = tempAds [0];
				}
				tempAds.Clear ();
				return adSelected;
			} else {
				return null;
			}
		}

		void OnLoadedConfig ()
		{

			// Walking backwards keeps the indexes valid while items are removed.
			for (int i = loadedAdConfig.ads.Count - 1; i >= 0; i--) {
				var ad = loadedAdConfig.ads [i];
				if (!ad.Active) {
					loadedAdConfig.ads.Remove (ad);
				}
			}
			ValidateConfig (loadedAdConfig);
			if (loadedAdConfig.pickAdMode == PickMode.Priority) {
				loadedAdConfig.ads.Sort (comparer);
			}

			DownloadAllTextures ();
		}

		int comparer (IconAd x, IconAd y)
		{
			if (x.Priority == y.Priority) {
				return 0;
			}
			// Example: priorities 5 and 2 give -1, so the 5 comes first.
			if (x.Priority > y.Priority) {
				return -1;
			}
			return 1;
		}


		void ValidateConfig (IconAdsConfig loadedAdConfig)
		{
			for (int i = loadedAdConfig.ads.Count - 1; i >= 0; i--) {
				var ad = loadedAdConfig.ads [i];
				if (string.IsNullOrEmpty (ad.StoreUrl)) {
					loadedAdConfig.ads.Remove (ad);
				} else if (ad.StoreUrl.Contains (setting.ThisAppUrl)) {
					loadedAdConfig.ads.Remove (ad);
				}
			}
		}

		void DownloadAllTextures ()
		{

			for (int i = 0; i < loadedAdConfig.ads.Count; i++) {
				var ad = loadedAdConfig.ads [i];
				StartCoroutine (LoadTexture (ad));
			}
		}

		IEnumerator LoadTexture (IconAd ad, bool reload = false)
		{
			if (reload) {
				yield return delayReloadfile;
			}
			var www = new WWW (ad.ImageUrl);
			yield return www;
			if (www.error == null) {
				ad.texture = www.texture;
				OnLoadedAd (ad);
			} else {
				StartCoroutine (LoadTexture (ad, true));
			}
			www.Dispose ();
		}

		void OnLoadedAd (IconAd ad)
		{
			if (onLoadedAd != null) {
				onLoadedAd.Invoke (ad);
			}
		}

	}

}
