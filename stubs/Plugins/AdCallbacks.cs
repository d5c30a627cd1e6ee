// Stand-in helper for the ad SDK stand-ins (Chartboost, Vungle, Unity Ads): the real SDKs report a
// played ad through a hidden manager object after the video, so their callbacks queued here run in
// the Update of a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdCallbacks : MonoBehaviour
{
	static AdCallbacks instance;
	readonly List<Action> queued = new List<Action>();

	public static void Later(Action callback)
	{
		if (instance == null) {
			GameObject go = new GameObject("AdCallbacks");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<AdCallbacks>();
		}
		instance.queued.Add(callback);
	}

	void Update()
	{
		List<Action> due = new List<Action>(queued);
		queued.Clear();
		foreach (Action callback in due) callback();
	}
}
