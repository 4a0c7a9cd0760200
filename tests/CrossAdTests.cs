/*
 * Checks the icon-ad picks. With no ratio the pick is "high", R3x2 gives "wide" and R2x3 gives
 * none. After "high" is clicked the pick is "low", and once that is clicked too there is nothing
 * left to pick.
 */
using garlavio.crossads;
using Xunit;

public class CrossAdTests : PlayTest
{
	[Fact]
	public void TheConfigKeepsActiveAdsOfOtherAppsByPriorityAndRatioAndSkipsClickedOnes ()
	{
		LoadAds ();
		IconAd first = CrossAd.FindAdByRatio ();
		Assert.Equal ("high", first.Id);
		Assert.Equal ("wide", CrossAd.FindAdByRatio (IconAdRatio.R3x2).Id);
		Assert.Null (CrossAd.FindAdByRatio (IconAdRatio.R2x3));
		first.IsClicked = true;
		IconAd second = CrossAd.FindAdByRatio ();
		Assert.Equal ("low", second.Id);
		second.IsClicked = true;
		Assert.Null (CrossAd.FindAdByRatio ());
	}
}
