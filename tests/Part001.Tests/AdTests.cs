/*
 * Checks that each ad component, added to a fresh object, prints exactly one interstitial-shown
 * line to the captured console within three frames.
 */
using UnityEngine;
using Xunit;

public class AdTests : Scene
{
	[Fact]
	public void AdmobLoadsTheUnitsInterstitialAndShowsItOnce()
	{
		var o = B.Out();
		new GameObject("ads").AddComponent<AdmobInterstitial>();
		Host.Step(3);
		Assert.Equal("AdMob interstitial shown: YOUR_ADMOB_INTERSTITIAL_UNIT_ID\n", o.ToString());
	}

	[Fact]
	public void HeyzapShowsAnInterstitialAtStart()
	{
		var o = B.Out();
		new GameObject("ads").AddComponent<HeyZap>();
		Host.Step(3);
		Assert.Equal("Heyzap interstitial shown\n", o.ToString());
	}
}
