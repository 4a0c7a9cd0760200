/*
 * Sends gameplay and ad events to the analytics client: level start, completion and failure,
 * interstitial outcomes and link clicks. Level reports build one event hit step by step and then
 * send it, tagging the level as map-level text such as "3-12".
 */
using UnityEngine;
using SA.Analytics.Google;
using garlavio.ad;

public class MyGA
{

	internal static void CompleteLevel (Level level, int stars)
	{
		reportLevel (level, true, stars);  
	}

	internal static void GameOverLevel (Level level)
	{
		reportLevel (level, false);
	}

	/// <summary>
	/// stars defaults to 0 for failures, and the star metric is set only when stars is above zero.
	/// </summary>
	static void reportLevel (Level level, bool isCompleted, int stars = 0)
	{
		GA_Manager.Client.CreateHit (SA.Analytics.Google.HitType.EVENT);
		GA_Manager.Client.SetEventCategory ("Level");
		// Example: completing map 3, level 12 gives the action "Complete 3-12".
		GA_Manager.Client.SetEventAction ((isCompleted ? "Complete " : "Fail ") + level.MapIndex + "-" + level.LevelIndex);
		GA_Manager.Client.SetCustomDimension (1, level.MapIndex + "-" + level.LevelIndex);
		GA_Manager.Client.SetCustomDimension (2, isCompleted ? "Completed" : "Failed");
		GA_Manager.Client.SetCustomDimension (3, level.MapIndex + "-" + level.LevelIndex);
		if (stars > 0) {
			GA_Manager.Client.SetCustomMetric (1, stars);
		}
		GA_Manager.Client.SetEventValue (1);
		GA_Manager.Client.Send ();
	}

	internal static void StartGame (Level level)
	{
		GA_Manager.Client.SendEventHit ("Level", "Start " + level.MapIndex + "-" + level.LevelIndex, string.Empty);
	}

	/// <summary>
	/// Any result other than the three listed sends nothing.
	/// </summary>
	internal static void handleInterstitialResult (ShowAdResult result)
	{
		if (result == ShowAdResult.ShowUp) {
			GA_Manager.Client.SendEventHit ("Ad", "ShowUp Interstitial", string.Empty);

		} else if (result == ShowAdResult.NoAds) {
			GA_Manager.Client.SendEventHit ("Ad", "NoAds Interstitial", string.Empty);

		} else if (result == ShowAdResult.NoInternet) {
			GA_Manager.Client.SendEventHit ("Ad", "NoInternet Interstitial", string.Empty);
		}
	}

	private static bool HasNetworkConnection ()
	{
		return !(Application.internetReachability == NetworkReachability.NotReachable);
	}

	internal static void ClickUrl (string url)
	{
		// The clicked URL goes in the event label.
		GA_Manager.Client.SendEventHit ("Other", "Clicked", url);
	}
}
