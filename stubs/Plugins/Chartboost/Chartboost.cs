// Stand-in for the Chartboost ads SDK: caching always succeeds (raising didCache*), a shown ad
// is watched to the end (didDisplay*, didComplete* for rewarded video, didClose*, didDismiss*),
// showing with nothing cached raises didFailToLoad*. Each call prints one line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		public static event Action<CBLocation> didCacheInterstitial, didDisplayInterstitial, didCloseInterstitial, didDismissInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didCacheRewardedVideo, didDisplayRewardedVideo, didCloseRewardedVideo, didDismissRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didCacheMoreApps, didDisplayMoreApps, didCloseMoreApps, didClickMoreApps;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadMoreApps;

		// Cached ads, keyed "kind/location".
		static readonly List<string> cached = new List<string>();
		static bool autoCache;

		public static void Reset()
		{
			cached.Clear();
			autoCache = false;
			didCacheInterstitial = didDisplayInterstitial = didCloseInterstitial = didDismissInterstitial = null;
			didFailToLoadInterstitial = null;
			didCacheRewardedVideo = didDisplayRewardedVideo = didCloseRewardedVideo = didDismissRewardedVideo = null;
			didCompleteRewardedVideo = null;
			didFailToLoadRewardedVideo = null;
			didCacheMoreApps = didDisplayMoreApps = didCloseMoreApps = didClickMoreApps = null;
			didFailToLoadMoreApps = null;
		}

		public static void setAutoCacheAds(bool autoCacheAds)
		{
			autoCache = autoCacheAds;
		}

		public static bool hasInterstitial(CBLocation location) { return cached.Contains("Interstitial/" + location); }
		public static bool hasRewardedVideo(CBLocation location) { return cached.Contains("RewardedVideo/" + location); }
		public static bool hasMoreApps(CBLocation location) { return cached.Contains("MoreApps/" + location); }

		public static void cacheInterstitial(CBLocation location)
		{
			Cache("Interstitial", location);
			Raise(didCacheInterstitial, location);
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			Cache("RewardedVideo", location);
			Raise(didCacheRewardedVideo, location);
		}

		public static void cacheMoreApps(CBLocation location)
		{
			Cache("MoreApps", location);
			Raise(didCacheMoreApps, location);
		}

		public static void showInterstitial(CBLocation location)
		{
			if (!Take("Interstitial", location)) {
				Raise(didFailToLoadInterstitial, location);
				return;
			}
			Raise(didDisplayInterstitial, location);
			Raise(didCloseInterstitial, location);
			Raise(didDismissInterstitial, location);
			if (autoCache && !hasInterstitial(location)) cacheInterstitial(location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (!Take("RewardedVideo", location)) {
				Raise(didFailToLoadRewardedVideo, location);
				return;
			}
			Raise(didDisplayRewardedVideo, location);
			Action<CBLocation, int> complete = didCompleteRewardedVideo;
			if (complete != null) complete(location, 0);
			Raise(didCloseRewardedVideo, location);
			Raise(didDismissRewardedVideo, location);
			if (autoCache && !hasRewardedVideo(location)) cacheRewardedVideo(location);
		}

		public static void showMoreApps(CBLocation location)
		{
			if (!Take("MoreApps", location)) {
				Raise(didFailToLoadMoreApps, location);
				return;
			}
			Raise(didDisplayMoreApps, location);
			Raise(didCloseMoreApps, location);
			if (autoCache && !hasMoreApps(location)) cacheMoreApps(location);
		}

		static void Cache(string kind, CBLocation location)
		{
			if (!cached.Contains(kind + "/" + location)) cached.Add(kind + "/" + location);
			Debug.Log("[Chartboost] cache" + kind + " " + location);
		}

		// Takes the cached ad for a show; false (and a printed line) when none is cached.
		static bool Take(string kind, CBLocation location)
		{
			if (cached.Remove(kind + "/" + location)) {
				Debug.Log("[Chartboost] show" + kind + " " + location);
				return true;
			}
			Debug.Log("[Chartboost] show" + kind + " " + location + ": none cached");
			return false;
		}

		static void Raise(Action<CBLocation> handler, CBLocation location)
		{
			if (handler != null) handler(location);
		}

		static void Raise(Action<CBLocation, CBImpressionError> handler, CBLocation location)
		{
			if (handler != null) handler(location, CBImpressionError.NoAdFound);
		}
	}
}
