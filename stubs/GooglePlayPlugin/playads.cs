/*
 * Stand-in for the Android Java plug-in com.example.googleplayplugin.playads that loads and shows
 * an AdMob interstitial. Its assembly is named after the Java package, so AndroidJavaObject finds
 * it. Loading finishes at once; showing writes a line to standard output.
 */
using System;

namespace com.example.googleplayplugin
{
	public class playads
	{
		string unitId;

		public void playintads(string unitId)
		{
			this.unitId = unitId;
		}

		public bool isInterstitialLoaded()
		{
			return unitId != null;
		}

		public void displayInterstitial()
		{
			Console.WriteLine("AdMob interstitial shown: " + unitId);
		}
	}
}
