// Stand-in for the OneSignal push SDK: SendTag/SendTags print the tags; LOG_LEVEL and
// NotificationReceived for OneSignalPlatform.
using System.Collections.Generic;
using UnityEngine;

public class OneSignal
{
	public enum LOG_LEVEL { }

	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	public static void SendTag(string tagName, string tagValue)
	{
		Debug.Log("[OneSignal] tag " + tagName + " = " + tagValue);
	}

	public static void SendTags(IDictionary<string, string> tags)
	{
		foreach (KeyValuePair<string, string> tag in tags) SendTag(tag.Key, tag.Value);
	}
}
