// Stand-in for the Tapjoy Unity plugin (TapjoyPlugin, TapjoyViewType, TapjoyEvent), managed-currency offer wall.
// No server: after RequestTapjoyConnect the plugin keeps the user's tap points (0 unless a test credits some),
// answers point queries and spends, and its offer wall opens and closes at once (no user), raising the events
// the real plugin raises.
#pragma warning disable 67   // events the stand-in never raises (no network failures)
using System;
using System.Collections.Generic;
using UnityEngine;

public enum TapjoyViewType
{
	FULLSCREEN_AD,
	DAILY_REWARD_AD,
	OFFERWALL_AD
}

public class TapjoyEvent
{
}

public static class TapjoyPlugin
{
	static TapjoyPlugin() { EngineHost.resetting += Reset; }

	public static event Action connectCallSucceeded;
	public static event Action connectCallFailed;
	public static event Action<int> getTapPointsSucceeded;
	public static event Action getTapPointsFailed;
	public static event Action<int> spendTapPointsSucceeded;
	public static event Action spendTapPointsFailed;
	public static event Action awardTapPointsSucceeded;
	public static event Action awardTapPointsFailed;
	public static event Action<int> tapPointsEarned;
	public static event Action<TapjoyViewType> viewOpened;
	public static event Action<TapjoyViewType> viewClosed;
	public static event Action showOffersFailed;

	static bool connected;
	static int tapPoints;
	static int reportedPoints;   // total last reported, to tell points earned since
	// test's part: state to read
	public static bool paused;
	public static int offersShown;
	public static int earnedAlertsShown;

	public static void RequestTapjoyConnect(string appID, string secretKey, Dictionary<string, object> flags)
	{
		connected = true;
		if (connectCallSucceeded != null) connectCallSucceeded();
	}

	public static void GetTapPoints()
	{
		if (!connected)
		{
			if (getTapPointsFailed != null) getTapPointsFailed();
			return;
		}
		int earned = tapPoints - reportedPoints;
		reportedPoints = tapPoints;
		if (earned > 0 && tapPointsEarned != null)
			tapPointsEarned(earned);
		if (getTapPointsSucceeded != null) getTapPointsSucceeded(tapPoints);
	}

	public static int QueryTapPoints()
	{
		return tapPoints;
	}

	public static void SpendTapPoints(int points)
	{
		if (!connected || points < 0 || points > tapPoints)
		{
			if (spendTapPointsFailed != null) spendTapPointsFailed();
			return;
		}
		tapPoints -= points;
		reportedPoints = tapPoints;
		if (spendTapPointsSucceeded != null) spendTapPointsSucceeded(tapPoints);
	}

	public static void ShowDefaultEarnedCurrencyAlert()
	{
		earnedAlertsShown++;
	}

	public static void ShowOffers()
	{
		if (!connected)
		{
			if (showOffersFailed != null) showOffersFailed();
			return;
		}
		offersShown++;
		if (viewOpened != null) viewOpened(TapjoyViewType.OFFERWALL_AD);
		if (viewClosed != null) viewClosed(TapjoyViewType.OFFERWALL_AD);
	}

	public static void AppPause()
	{
		paused = true;
	}

	public static void AppResume()
	{
		paused = false;
	}

	// test's part: the user earned this many tap points on the server
	public static void CreditTapPoints(int points)
	{
		tapPoints += points;
	}

	// forgotten on EngineHost.Reset
	static void Reset()
	{
		connected = false;
		tapPoints = 0;
		reportedPoints = 0;
		paused = false;
		offersShown = 0;
		earnedAlertsShown = 0;
		connectCallSucceeded = null;
		getTapPointsSucceeded = null;
		getTapPointsFailed = null;
		spendTapPointsSucceeded = null;
		spendTapPointsFailed = null;
		tapPointsEarned = null;
		viewOpened = null;
		viewClosed = null;
		showOffersFailed = null;
	}
}
