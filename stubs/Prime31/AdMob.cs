// Stand-in for Prime31's AdMob Android plugin (AdMobAndroid, AdMobAndroidManager), interstitials only.
// No ad network: a requested interstitial is received at once; displaying it records the show, then
// presents and dismisses it, raising AdMobAndroidManager's events as the real plugin does.
#pragma warning disable 67   // events the stand-in never raises (no network failures, no banners)
using System;
using UnityEngine;

namespace Prime31
{
	public static class AdMobAndroid
	{
		static AdMobAndroid() { EngineHost.resetting += Reset; }

		static bool interstitialReady;
		// test's part: how many interstitials were shown
		public static int interstitialsShown;

		public static void requestInterstital(string interstitialUnitId)
		{
			interstitialReady = true;
			AdMobAndroidManager.interstitialReceivedAd();
		}

		public static bool isInterstitalReady()
		{
			return interstitialReady;
		}

		public static void displayInterstital()
		{
			if (!interstitialReady)
				return;
			interstitialReady = false;
			interstitialsShown++;
			AdMobAndroidManager.interstitialPresentingScreen();
			AdMobAndroidManager.interstitialDismissingScreen();
		}

		// forgotten on EngineHost.Reset
		static void Reset()
		{
			interstitialReady = false;
			interstitialsShown = 0;
		}
	}

	public class AdMobAndroidManager
	{
		static AdMobAndroidManager() { EngineHost.resetting += ClearEvents; }

		public static event Action dismissingScreenEvent;
		public static event Action<string> failedToReceiveAdEvent;
		public static event Action leavingApplicationEvent;
		public static event Action presentingScreenEvent;
		public static event Action receivedAdEvent;
		public static event Action interstitialDismissingScreenEvent;
		public static event Action<string> interstitialFailedToReceiveAdEvent;
		public static event Action interstitialLeavingApplicationEvent;
		public static event Action interstitialPresentingScreenEvent;
		public static event Action interstitialReceivedAdEvent;

		internal static void interstitialReceivedAd() { if (interstitialReceivedAdEvent != null) interstitialReceivedAdEvent(); }
		internal static void interstitialPresentingScreen() { if (interstitialPresentingScreenEvent != null) interstitialPresentingScreenEvent(); }
		internal static void interstitialDismissingScreen() { if (interstitialDismissingScreenEvent != null) interstitialDismissingScreenEvent(); }

		static void ClearEvents()
		{
			interstitialDismissingScreenEvent = null;
			interstitialPresentingScreenEvent = null;
			interstitialReceivedAdEvent = null;
		}
	}
}
