// Stand-in for the Vungle ads SDK: init caches an ad and raises onCachedAdAvailableEvent; playAd
// plays it to the end (onAdStartedEvent, onAdViewedEvent(total, total), onAdEndedEvent).
using System;
using UnityEngine;

public static class Vungle
{
	const double AdLength = 30.0;

	public static event Action onAdStartedEvent;
	public static event Action onAdEndedEvent;
	public static event Action<double, double> onAdViewedEvent;
	public static event Action onCachedAdAvailableEvent;

	static bool adAvailable;

	public static void Reset()
	{
		adAvailable = false;
		onAdStartedEvent = null;
		onAdEndedEvent = null;
		onAdViewedEvent = null;
		onCachedAdAvailableEvent = null;
	}

	public static void init(string androidAppId, string iosAppId)
	{
		Debug.Log("[Vungle] init");
		adAvailable = true;
		Action cached = onCachedAdAvailableEvent;
		if (cached != null) cached();
	}

	public static bool isAdvertAvailable()
	{
		return adAvailable;
	}

	public static void playAd()
	{
		if (!adAvailable) {
			Debug.Log("[Vungle] playAd: no ad");
			return;
		}
		Debug.Log("[Vungle] playAd");
		Action started = onAdStartedEvent;
		if (started != null) started();
		Action<double, double> viewed = onAdViewedEvent;
		if (viewed != null) viewed(AdLength, AdLength);
		Action ended = onAdEndedEvent;
		if (ended != null) ended();
	}
}
