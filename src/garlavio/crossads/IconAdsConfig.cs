/*
 * JSON shape of the remote config: the mode for picking ads and the ad list.
 */
using System;
using System.Collections.Generic;

namespace garlavio.crossads
{

	[Serializable]
	public class IconAdsConfig
	{
		public PickMode pickAdMode;
		public List<IconAd> ads = new List<IconAd> ();



	}

}
