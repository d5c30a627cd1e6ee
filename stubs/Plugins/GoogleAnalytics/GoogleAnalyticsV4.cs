// Stand-in for the Google Analytics v4 plugin: LogEvent queues hits, DispatchHits prints the queued
// hits and moves them to the static Dispatched list (what tests read), sessions and screen names print.
using System.Collections.Generic;
using UnityEngine;

public static class Fields
{
	public const string SCREEN_NAME = "screenName";
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
	// Every hit dispatched since the start, e.g. "RewardSystem/Gold/UnityAd/150".
	public static readonly List<string> Dispatched = new List<string>();

	readonly List<string> queuedHits = new List<string>();

	public static GoogleAnalyticsV4 getInstance()
	{
		GoogleAnalyticsV4 found = FindObjectOfType(typeof(GoogleAnalyticsV4)) as GoogleAnalyticsV4;
		if (found != null) return found;
		GameObject go = new GameObject("GAv4");
		DontDestroyOnLoad(go);
		return go.AddComponent<GoogleAnalyticsV4>();
	}

	public void StartSession()
	{
		Debug.Log("[GoogleAnalytics] StartSession");
	}

	public void StopSession()
	{
		Debug.Log("[GoogleAnalytics] StopSession");
	}

	public void SetOnTracker(string field, object value)
	{
		Debug.Log("[GoogleAnalytics] " + field + " = " + value);
	}

	public void LogEvent(EventHitBuilder hit)
	{
		queuedHits.Add(hit.ToString());
	}

	public void DispatchHits()
	{
		foreach (string hit in queuedHits) {
			Debug.Log("[GoogleAnalytics] event " + hit);
			Dispatched.Add(hit);
		}
		queuedHits.Clear();
	}

	public void Dispose()
	{
		Debug.Log("[GoogleAnalytics] Dispose");
	}
}
