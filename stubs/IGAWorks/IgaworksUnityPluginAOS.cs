// Stand-in for the IGAWorks Unity plugin for Android (IgaworksUnityPluginAOS: Common, Adpopcorn offer wall).
// No server: pending client rewards are only those a test credits; the offer wall opens and closes at once
// (no user). Callbacks go through the three static delegate fields once their listeners are set, as the real plugin.
using System.Collections.Generic;
using UnityEngine;

public static class IgaworksUnityPluginAOS
{
	static IgaworksUnityPluginAOS() { EngineHost.resetting += Reset; }

	public delegate void OnGetRewardInfoHandler(string campaignkey, string campaignname, string quantity, string cv, string rewardkey);
	public delegate void OnDidGiveRewardItemRequestResultHandler(bool isSuccess, string rewardkey);
	public delegate void OnClosedOfferwallPageHandler();

	public static OnGetRewardInfoHandler OnGetRewardInfo;
	public static OnDidGiveRewardItemRequestResultHandler OnDidGiveRewardItemRequestResult;
	public static OnClosedOfferwallPageHandler OnClosedOfferwallPage;

	// test's part: state to read
	public static bool sessionActive;
	public static string userId;
	public static int offerwallsOpened;

	static bool rewardListener, offerwallListener;
	// reward not yet given: campaignkey, campaignname, quantity, cv, rewardkey
	static List<string[]> pendingRewards = new List<string[]>();
	static int rewardCount;

	public static void InitPlugin()
	{
	}

	public static class Common
	{
		public static void startApplication()
		{
		}

		public static void setClientRewardEventListener()
		{
			rewardListener = true;
		}

		public static void startSession()
		{
			sessionActive = true;
		}

		public static void endSession()
		{
			sessionActive = false;
		}

		public static void setUserId(string userId)
		{
			IgaworksUnityPluginAOS.userId = userId;
		}

		// each pending reward is reported until the game confirms it with didGiveRewardItem
		public static void getClientPendingRewardItems()
		{
			if (!rewardListener)
				return;
			foreach (string[] r in pendingRewards.ToArray())
				if (OnGetRewardInfo != null)
					OnGetRewardInfo(r[0], r[1], r[2], r[3], r[4]);
		}

		public static void didGiveRewardItem(string cv, string rewardkey)
		{
			bool found = pendingRewards.RemoveAll(r => r[3] == cv && r[4] == rewardkey) > 0;
			if (rewardListener && OnDidGiveRewardItemRequestResult != null)
				OnDidGiveRewardItemRequestResult(found, rewardkey);
		}
	}

	public static class Adpopcorn
	{
		public static void setAdpopcornOfferwallEventListener()
		{
			offerwallListener = true;
		}

		public static void openOfferwall()
		{
			offerwallsOpened++;
			if (offerwallListener && OnClosedOfferwallPage != null)
				OnClosedOfferwallPage();
		}
	}

	// test's part: the user completed a campaign worth this quantity
	public static void CreditReward(int quantity)
	{
		rewardCount++;
		string n = rewardCount.ToString();
		pendingRewards.Add(new string[] { "campaign" + n, "Campaign " + n, quantity.ToString(), "cv" + n, "reward" + n });
	}

	// forgotten on EngineHost.Reset
	static void Reset()
	{
		OnGetRewardInfo = null;
		OnDidGiveRewardItemRequestResult = null;
		OnClosedOfferwallPage = null;
		sessionActive = false;
		userId = null;
		offerwallsOpened = 0;
		rewardListener = offerwallListener = false;
		pendingRewards.Clear();
		rewardCount = 0;
	}
}
