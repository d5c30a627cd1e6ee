// Stand-in for the Chartboost ads SDK: a cached ad is ready one second after it was asked for
// (raising didCache* when it is first found ready), a shown ad
// is watched to the end (didDisplay*, then on a later frame didComplete* for rewarded video, didClose*, didDismiss*),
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

		// Cached ads, keyed "kind/location", with the time each is ready.
		static readonly Dictionary<string, float> cached = new Dictionary<string, float>();
		static bool autoCache;

		public static void setAutoCacheAds(bool autoCacheAds)
		{
			autoCache = autoCacheAds;
		}

		public static bool hasInterstitial(CBLocation location) { return Ready("Interstitial", location, didCacheInterstitial); }
		public static bool hasRewardedVideo(CBLocation location) { return Ready("RewardedVideo", location, didCacheRewardedVideo); }
		public static bool hasMoreApps(CBLocation location) { return Ready("MoreApps", location, didCacheMoreApps); }

		public static void cacheInterstitial(CBLocation location) { Cache("Interstitial", location); }
		public static void cacheRewardedVideo(CBLocation location) { Cache("RewardedVideo", location); }
		public static void cacheMoreApps(CBLocation location) { Cache("MoreApps", location); }

		public static void showInterstitial(CBLocation location)
		{
			Show("Interstitial", location, didFailToLoadInterstitial, didDisplayInterstitial, () => {
				Raise(didCloseInterstitial, location);
				Raise(didDismissInterstitial, location);
			});
		}

		public static void showRewardedVideo(CBLocation location)
		{
			Show("RewardedVideo", location, didFailToLoadRewardedVideo, didDisplayRewardedVideo, () => {
				Action<CBLocation, int> complete = didCompleteRewardedVideo;
				if (complete != null) complete(location, 0);
				Raise(didCloseRewardedVideo, location);
				Raise(didDismissRewardedVideo, location);
			});
		}

		public static void showMoreApps(CBLocation location)
		{
			Show("MoreApps", location, didFailToLoadMoreApps, didDisplayMoreApps, () => Raise(didCloseMoreApps, location));
		}

		// Takes the cached ad, raises displayed now and watched's events on a later frame, then caches
		// the next one when auto-caching; with none cached it raises failed.
		static void Show(string kind, CBLocation location, Action<CBLocation, CBImpressionError> failed, Action<CBLocation> displayed, Action watched)
		{
			if (!Take(kind, location)) {
				Raise(failed, location);
				return;
			}
			Raise(displayed, location);
			AdCallbacks.Later(watched);
			if (autoCache) Cache(kind, location);
		}

		static void Cache(string kind, CBLocation location)
		{
			if (cached.ContainsKey(kind + "/" + location)) return;
			cached[kind + "/" + location] = Time.unscaledTime + 1f;
			Debug.Log("[Chartboost] cache" + kind + " " + location);
		}

		// An ad asked for is ready a second later; the first look that finds it ready raises didCache.
		static bool Ready(string kind, CBLocation location, Action<CBLocation> didCache)
		{
			float readyAt;
			if (!cached.TryGetValue(kind + "/" + location, out readyAt) || Time.unscaledTime < Math.Abs(readyAt)) return false;
			if (readyAt > 0) {
				cached[kind + "/" + location] = -readyAt;
				Raise(didCache, location);
			}
			return true;
		}

		// Takes the cached ad for a show; false (and a printed line) when none is cached.
		static bool Take(string kind, CBLocation location)
		{
			if (Ready(kind, location, null) && cached.Remove(kind + "/" + location)) {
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
