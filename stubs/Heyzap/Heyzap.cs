/*
 * Stand-in for the Heyzap ads SDK: starting it is remembered and showing an interstitial writes a
 * line to standard output. No ad service is reached.
 */
using System;

public class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static string publisherId;

	public static void start(string publisherId, int flags)
	{
		HeyzapAds.publisherId = publisherId;
	}
}

public class HZInterstitialAd
{
	public static void show(string tag)
	{
		Console.WriteLine("Heyzap interstitial shown");
	}
}
