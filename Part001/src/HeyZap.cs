/*
 * Shows a Heyzap interstitial ad once, when this object starts.
 */
using System;
using UnityEngine;

[Serializable]
public class HeyZap : MonoBehaviour
{
	public HeyZap()
	{
	}

	public virtual void Start()
	{
		HZInterstitialAd.show(string.Empty);
	}

	public virtual void Update()
	{
	}
}
