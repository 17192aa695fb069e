/*
 * On Awake, starts loading an AdMob interstitial through an Android Java plugin. It then polls
 * every frame and shows the ad the first time it reports loaded.
 */
using System;
using UnityEngine;

[Serializable]
public class AdmobInterstitial : MonoBehaviour
{
	[NonSerialized]
	private static AdmobInterstitial s_Controller;

	[NonSerialized]
	private static AndroidJavaObject jo;

	[NonSerialized]
	public static string InterUnit_Id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	[NonSerialized]
	private static int iTime;

	public bool bol_;

	public AdmobInterstitial()
	{
		bol_ = true;
	}

	public virtual void Awake()
	{
		s_Controller = this;
		jo = new AndroidJavaObject("com.example.googleplayplugin.playads");
		jo.Call("playintads", InterUnit_Id);
	}

	public virtual void Update()
	{
		if (jo.Call<bool>("isInterstitialLoaded") && bol_)
		{
			// Clearing bol_ first keeps the ad from being displayed again on later frames.
			bol_ = false;
			jo.Call("displayInterstitial");
		}
	}
}
