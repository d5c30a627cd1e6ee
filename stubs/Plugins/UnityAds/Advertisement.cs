// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): Initialize makes it initialized
// and every zone ready a second later; Show plays the ad to the end and reports ShowResult.Finished
// on a later frame.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }
		static float readyAt;

		public static void Initialize(string gameId)
		{
			Debug.Log("[UnityAds] Initialize " + gameId);
			if (!isInitialized) readyAt = Time.unscaledTime + 1f;
			isInitialized = true;
		}

		public static bool IsReady(string zoneId)
		{
			return isInitialized && Time.unscaledTime >= readyAt;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			ShowResult result = IsReady(zoneId) ? ShowResult.Finished : ShowResult.Failed;
			Debug.Log("[UnityAds] Show " + zoneId + ": " + result);
			if (options != null && options.resultCallback != null) AdCallbacks.Later(() => options.resultCallback(result));
		}
	}
}
