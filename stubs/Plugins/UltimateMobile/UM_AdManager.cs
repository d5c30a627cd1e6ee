// Stand-in for Ultimate Mobile's interstitial ads: LoadInterstitialAd loads one; showing a loaded
// one plays it and raises OnInterstitialClosed, with none loaded it raises OnInterstitialLoadFail.
using System;
using UnityEngine;

public static class UM_AdManager
{
	public static event Action OnInterstitialClosed;
	public static event Action OnInterstitialLoadFail;

	static bool loaded;

	public static void Init()
	{
		Debug.Log("[UM_AdManager] Init");
	}

	public static void LoadInterstitialAd()
	{
		if (loaded) return;
		loaded = true;
		Debug.Log("[UM_AdManager] LoadInterstitialAd");
	}

	public static void ShowInterstitialAd()
	{
		Action handler;
		if (loaded) {
			loaded = false;
			Debug.Log("[UM_AdManager] ShowInterstitialAd");
			handler = OnInterstitialClosed;
		} else {
			Debug.Log("[UM_AdManager] ShowInterstitialAd: none loaded");
			handler = OnInterstitialLoadFail;
		}
		if (handler != null) handler();
	}

	public static void ResetActions()
	{
		OnInterstitialClosed = null;
		OnInterstitialLoadFail = null;
	}
}
