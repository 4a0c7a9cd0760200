/*
 * One promoted app as parsed from the config JSON, plus its downloaded image, which is not
 * serialized. An ad is available once its image has loaded and it has never been clicked. The
 * clicked flag is saved per Id in PlayerPrefs.
 */
using UnityEngine;
using System;

namespace garlavio.crossads
{
	[Serializable]
	public class IconAd
	{
		private const string CLICKED_KEY = "CrossAd.IconAd.Clicked.";
		public bool Active;
		public string Id;
		public string ImageUrl;
		public int Priority;
		public string PlayStoreUrl;
		public string AppStoreUrl;
		public IconAdRatio Ratio;
		[NonSerialized]
		public Texture2D texture;


		public IconAd ()
		{
		}

		public string StoreUrl { 
			get { 
				return PlayStoreUrl;
			}
		}

		public bool IsAvailable {
			get {
				return texture != null && !IsClicked;
			}
		}

		public bool IsClicked {
			get {
				return PlayerPrefs.GetInt (CLICKED_KEY + Id, 0) == 1;
			}
			set {
				PlayerPrefs.SetInt (CLICKED_KEY + Id, value ? 1 : 0);
			}
		}

	}
}
