// Stand-in for the OneSignal push SDK: SendTag/SendTags print the tags and keep them in the
// static Tags table (what tests read); LOG_LEVEL and NotificationReceived for OneSignalPlatform.
using System.Collections.Generic;
using UnityEngine;

public class OneSignal
{
	public enum LOG_LEVEL { }

	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	public static readonly Dictionary<string, string> Tags = new Dictionary<string, string>();

	public static void SendTag(string tagName, string tagValue)
	{
		Tags[tagName] = tagValue;
		Debug.Log("[OneSignal] tag " + tagName + " = " + tagValue);
	}

	public static void SendTags(IDictionary<string, string> tags)
	{
		foreach (KeyValuePair<string, string> tag in tags) SendTag(tag.Key, tag.Value);
	}
}
