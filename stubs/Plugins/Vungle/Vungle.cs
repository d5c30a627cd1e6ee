// Stand-in for the Vungle ads SDK: init asks for an ad, ready a second later; an init that finds it
// ready raises onCachedAdAvailableEvent; playAd
// plays it to the end (onAdStartedEvent, then on a later frame onAdViewedEvent(total, total), onAdEndedEvent).
using System;
using UnityEngine;

public static class Vungle
{
	const double AdLength = 30.0;

	public static event Action onAdStartedEvent;
	public static event Action onAdEndedEvent;
	public static event Action<double, double> onAdViewedEvent;
	public static event Action onCachedAdAvailableEvent;

	static float readyAt = -1f;

	public static void init(string androidAppId, string iosAppId)
	{
		Debug.Log("[Vungle] init");
		if (readyAt < 0) readyAt = Time.unscaledTime + 1f;
		Action cached = onCachedAdAvailableEvent;
		if (cached != null && isAdvertAvailable()) cached();
	}

	public static bool isAdvertAvailable()
	{
		return readyAt >= 0 && Time.unscaledTime >= readyAt;
	}

	public static void playAd()
	{
		if (!isAdvertAvailable()) {
			Debug.Log("[Vungle] playAd: no ad");
			return;
		}
		Debug.Log("[Vungle] playAd");
		Action started = onAdStartedEvent;
		if (started != null) started();
		AdCallbacks.Later(() => {
			Action<double, double> viewed = onAdViewedEvent;
			if (viewed != null) viewed(AdLength, AdLength);
			Action ended = onAdEndedEvent;
			if (ended != null) ended();
		});
	}
}
