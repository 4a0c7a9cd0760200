// Plain stand-in for the garlavio ads plug-in: no ad network is reached; an interstitial request
// reports NoAds, and banner calls only print.
using System;

namespace garlavio.ad
{
	public enum ShowAdResult
	{
		ShowUp,
		NoAds,
		NoInternet
	}

	public delegate void InterstitialCallBack (ShowAdResult result);

	public static class AdsMaster
	{
		public static event InterstitialCallBack allInterstitialsEvent;

		public static void ShowInterstitial (InterstitialCallBack callback, string placement)
		{
			Console.WriteLine ("[Ads] interstitial requested");
			callback?.Invoke (ShowAdResult.NoAds);
			allInterstitialsEvent?.Invoke (ShowAdResult.NoAds);
		}

		public static void ShowBanner (string placement)
		{
			Console.WriteLine ("[Ads] banner shown");
		}

		public static void HideBanner ()
		{
			Console.WriteLine ("[Ads] banner hidden");
		}
	}
}
