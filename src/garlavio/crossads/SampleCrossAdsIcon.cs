/*
 * A demo that hides an icon view at start, and on each Space press refreshes it, showing it once
 * an ad is found.
 */
using UnityEngine;

namespace garlavio.crossads
{
	public class SampleCrossAdsIcon : MonoBehaviour
	{
		
		public IconAdView iconAd;

		void Awake ()
		{
			iconAd.gameObject.SetActive (false);
		}

		void Update ()
		{
			if (Input.GetKeyDown (KeyCode.Space)) {
				if (iconAd.ShowOrRefresh ()) {
					iconAd.gameObject.SetActive (true);
				}
				CLog.Log (this, "Refresh");
			}
		}

	}

}
