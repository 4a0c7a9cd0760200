/*
 * Inspector settings for cross ads; ThisAppUrl builds this app's store page address from its
 * bundle identifier.
 */
using System;
using UnityEngine;

namespace garlavio.crossads
{
	
	[Serializable]
	public class CrossAdSetting
	{
		public string configUrl;
		public string appleId;

		public string ThisAppUrl { 
			get {
				return "https://play.google.com/store/apps/details?id=" + Application.identifier;

			}
		}
	}
}
