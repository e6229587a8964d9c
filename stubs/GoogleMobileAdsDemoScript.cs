// Stand-in for the mobile ad service's script on `Admob`, not the service: no ad is fetched; each
// call prints what a player would see.
using System;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	bool interstitialLoaded;

	public void RequestBanner() {
		Console.WriteLine("banner requested");
	}

	public void RequestInterstitial() {
		interstitialLoaded = true;
		Console.WriteLine("interstitial requested");
	}

	/// <summary>Shows only once one was requested.</summary>
	public void ShowInterstitial() {
		Console.WriteLine(interstitialLoaded ? "interstitial shown" : "interstitial not ready");
		interstitialLoaded = false;
	}
}
