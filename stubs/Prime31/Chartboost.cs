// Stand-in for Prime31's Chartboost Android plugin (ChartboostAndroid, ChartboostAndroidManager).
// No ad network: caching succeeds at once; showing records the page and closes it at once (no user),
// raising ChartboostAndroidManager's events as the real plugin does.
#pragma warning disable 67   // events the stand-in never raises (no network failures)
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class ChartboostAndroid
	{
		static ChartboostAndroid() { EngineHost.resetting += Reset; }

		static List<string> cachedInterstitials = new List<string>();
		static List<string> cachedMoreApps = new List<string>();
		// test's part: locations shown, in order
		public static List<string> shownInterstitials = new List<string>();
		public static List<string> shownMoreApps = new List<string>();

		public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
		{
			// nothing to sign in to here
		}

		/// <summary>
		/// This stub ignores the flag and has no effect, while the real plugin hands the setting to
		/// the Chartboost SDK to choose how impressions are displayed.
		/// </summary>
		public static void setImpressionsUseActivities(bool impressionsUseActivities)
		{
		}

		public static void cacheInterstitial(string location)
		{
			if (!cachedInterstitials.Contains(location))
				cachedInterstitials.Add(location);
			ChartboostAndroidManager.didCacheInterstitial(location);
		}

		public static bool hasCachedInterstitial(string location)
		{
			return cachedInterstitials.Contains(location);
		}

		// an uncached page is loaded first, then shown, as Chartboost does
		public static void showInterstitial(string location)
		{
			cachedInterstitials.Remove(location);
			shownInterstitials.Add(location);
			ChartboostAndroidManager.didFinishInterstitial(location, "close");
		}

		public static void cacheMoreApps(string location)
		{
			if (!cachedMoreApps.Contains(location))
				cachedMoreApps.Add(location);
			ChartboostAndroidManager.didCacheMoreApps(location);
		}

		public static bool hasCachedMoreApps(string location)
		{
			return cachedMoreApps.Contains(location);
		}

		public static void showMoreApps(string location)
		{
			cachedMoreApps.Remove(location);
			shownMoreApps.Add(location);
			ChartboostAndroidManager.didFinishMoreApps(location, "close");
		}

		// forgotten on EngineHost.Reset
		static void Reset()
		{
			cachedInterstitials.Clear();
			cachedMoreApps.Clear();
			shownInterstitials.Clear();
			shownMoreApps.Clear();
		}
	}

	public class ChartboostAndroidManager
	{
		static ChartboostAndroidManager() { EngineHost.resetting += ClearEvents; }

		public static event Action<string> didCacheMoreAppsEvent;
		public static event Action<string, string> didFailToCacheMoreAppsEvent;
		public static event Action<string, string> didFinishMoreAppsEvent;
		public static event Action<string> didCacheInterstitialEvent;
		public static event Action<string, string> didFailToCacheInterstitialEvent;
		public static event Action<string, string> didFinishInterstitialEvent;

		internal static void didCacheInterstitial(string location) { if (didCacheInterstitialEvent != null) didCacheInterstitialEvent(location); }
		internal static void didFinishInterstitial(string location, string reason) { if (didFinishInterstitialEvent != null) didFinishInterstitialEvent(location, reason); }
		internal static void didCacheMoreApps(string location) { if (didCacheMoreAppsEvent != null) didCacheMoreAppsEvent(location); }
		internal static void didFinishMoreApps(string location, string reason) { if (didFinishMoreAppsEvent != null) didFinishMoreAppsEvent(location, reason); }

		static void ClearEvents()
		{
			didCacheMoreAppsEvent = null;
			didFinishMoreAppsEvent = null;
			didCacheInterstitialEvent = null;
			didFinishInterstitialEvent = null;
		}
	}
}
