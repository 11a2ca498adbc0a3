/*
 * Tests the reward-wall, ad, more-games and Google Play managers against plugin classes that
 * count, in static fields, every wall opened, ad shown or score sent. OfferwallManager picks one
 * adapter by its weight, which can be set per system language. It posts a wait message, polls for
 * earned points every 10 s for a limited number of tries, and adds them to the player's fish.
 * WatchInterstialManager caches on every network and shows one network that is ready. The Google
 * Play managers sign in first when signed out.
 */
using System.Collections;
using Prime31;
using SponsorPay;
using Stats;
using UnityEngine;
using Xunit;

// Offer walls, SponsorPay start, interstitials, more games, Google Play sign-in, achievements, leaderboards.
public class ServicesTests
{
	const string FB_MAIN = "YOUR_FACEBOOK_MAINMENU_PLACEMENT_ID", FB_RESULT = "YOUR_FACEBOOK_RESULTMENU_PLACEMENT_ID";
	OfferwallManager manager;
	TJOfferwallAdapter tj;
	SPOfferwallAdapter sp;
	POPOfferwallAdapter pop;
	Database db;
	MessageManager messages;

	public ServicesTests()
	{
		EngineHost.Reset(true);
		// The static event is cleared so a subscription from an earlier test cannot leak in; a
		// later test expects it to be null again after disabling.
		Analytics.AdMobShowInterstialEvent = null;
	}

	static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	// The scene of the offer walls; fields set before OnEnable as the inspector would.
	void OfferwallScene()
	{
		Add<PluginManager>("PluginManager");
		GameObject s = new GameObject("SponsorPay");
		s.AddComponent<SponsorPayPluginMonoBehaviour>();
		s.AddComponent<SponsorPayPluginHandler>();
		db = Add<Database>("Database");
		messages = Add<MessageManager>("Messages");
		GameObject go = new GameObject("Offerwall");
		go.SetActive(false);
		tj = go.AddComponent<TJOfferwallAdapter>();
		sp = go.AddComponent<SPOfferwallAdapter>();
		pop = go.AddComponent<POPOfferwallAdapter>();
		manager = go.AddComponent<OfferwallManager>();
		// The adapters are listed in the same TapJoy, SponsorPay, POPcorn order that Shown
		// reports.
		manager.adapters = new OfferwallAdapter[] { tj, sp, pop };
		manager.TJAdapter = tj;
		manager.SPAdapter = sp;
		manager.POPAdapter = pop;
		go.SetActive(true);
		EngineHost.Step();
	}

	static Hashtable Weights(params object[] kv)
	{
		Hashtable h = new Hashtable();
		// Reads pairs of key and weight; an odd count throws when it reads kv[i + 1].
		for (int i = 0; i < kv.Length; i += 2) h[kv[i]] = kv[i + 1];
		return h;
	}

	// Only the source named gets a weight.
	void Only(OfferwallSource source)
	{
		foreach (OfferwallSource s in new[] { OfferwallSource.TapJoy, OfferwallSource.SponsorPay, OfferwallSource.POPcorn })
			manager.SetWeight(s, Weights("Default", s == source ? 1 : 0));
	}

	int[] Shown() { return new[] { TapjoyPlugin.offersShown, sp.sponsorPayPlugin.offerWallsLaunched.Count, IgaworksUnityPluginAOS.offerwallsOpened }; }

	[Fact]
	public void OfferwallStartWeighsTapjoyAndSponsorPayAndShowsOneByWeight()
	{
		OfferwallScene();
		// At start, TapJoy and SponsorPay have weight 1 and POPcorn has 0.
		Assert.Equal(new[] { 1, 1, 0 }, new[] { tj.GetWeight(), sp.GetWeight(), pop.GetWeight() });
		for (int i = 0; i < 20; i++) manager.ShowOfferwall();
		int[] shown = Shown();
		Assert.Equal(20, shown[0] + shown[1]);
		Assert.True(shown[0] > 0 && shown[1] > 0);
		Assert.Equal(0, shown[2]);
	}

	[Fact]
	public void SetWeightReachesTheNamedAdapterAndAllZeroShowsNothing()
	{
		OfferwallScene();
		Only(OfferwallSource.POPcorn);
		manager.ShowOfferwall();
		Assert.Equal(new[] { 0, 0, 1 }, Shown());
		// With POPcorn's table emptied and the other two at zero, no adapter has weight left, so
		// nothing opens.
		manager.SetWeight(OfferwallSource.POPcorn, new Hashtable());
		manager.ShowOfferwall();
		Assert.Equal(new[] { 0, 0, 1 }, Shown());
	}

	[Fact]
	public void LanguageWeightsApplyAndMinusOneFallsBackToDefault()
	{
		OfferwallScene();
		manager.SetWeight(OfferwallSource.TapJoy, Weights("Default", 1, "KO", 0));
		manager.SetWeight(OfferwallSource.SponsorPay, Weights("Default", 1, "JA", 0));
		manager.SetWeight(OfferwallSource.POPcorn, Weights("KO", 0, "JA", 0));
		Application.systemLanguage = SystemLanguage.Korean;
		// In Korean, TapJoy and POPcorn have KO weight 0, so only SponsorPay opens. In Japanese,
		// SponsorPay and POPcorn are 0 and TapJoy falls back to its Default weight of 1.
		manager.ShowOfferwall();
		Assert.Equal(new[] { 0, 1, 0 }, Shown());
		Application.systemLanguage = SystemLanguage.Japanese;
		manager.ShowOfferwall();
		Assert.Equal(new[] { 1, 1, 0 }, Shown());
	}

	[Fact]
	public void ClosedWallAddsWaitMessageAndPollsTenSecondsApart()
	{
		OfferwallScene();
		Only(OfferwallSource.SponsorPay);
		manager.ShowOfferwall();
		// Opening a wall first posts the FreeWaitTip text under the title "Message".
		Assert.Equal("Message", messages.titles[0]);
		Assert.Equal(Language.Get("FreeWaitTip", "Tip"), messages.texts[0]);
		EngineHost.Run(5);
		SponsorPayPlugin.CreditCoins(4);
		// Points are credited at 5 s, still missing at 9.5 s, and added at 10.5 s, which shows a
		// single poll at the 10 s mark.
		EngineHost.Run(4.5f);
		Assert.Equal(0, db.player.fish);
		EngineHost.Run(1);
		Assert.Equal(4, db.player.fish);
	}

	[Fact]
	public void PollingEndsAfterRetryTimes()
	{
		OfferwallScene();
		Only(OfferwallSource.POPcorn);
		manager.ShowOfferwall();
		EngineHost.Run(25);
		IgaworksUnityPluginAOS.CreditReward(3);
		// Points credited at 25 s are still missing 60 s later, so polling has stopped. The next
		// ShowOfferwall checks at once and pays 3.
		EngineHost.Run(60);
		Assert.Equal(0, db.player.fish);
		manager.ShowOfferwall();
		Assert.Equal(3, db.player.fish);
	}

	[Fact]
	public void EarnedTapPointsAddFishMessageSaveAndStopPolling()
	{
		OfferwallScene();
		Only(OfferwallSource.TapJoy);
		manager.ShowOfferwall();
		EngineHost.Run(5);
		TapjoyPlugin.CreditTapPoints(7);
		EngineHost.Run(10);
		Assert.Equal(7, db.player.fish);
		// Message 0 is the wait tip and message 1 reports the reward. The 2 points credited later
		// are never collected, because the earlier reward stopped the polling.
		Assert.Equal("You got 7 fish!", messages.texts[1]);
		TapjoyPlugin.CreditTapPoints(2);
		EngineHost.Run(30);
		Assert.Equal(7, db.player.fish);

		// The saved fish count survives Reset() and is read back by a new Database.
		EngineHost.Reset();
		Assert.Equal(7, Add<Database>("Database").player.fish);
	}

	[Fact]
	public void PopRewardThatFindsNoHandlerStaysPendingUntilOneTakesIt()
	{
		OfferwallScene();
		manager.enabled = false;
		IgaworksUnityPluginAOS.CreditReward(3);
		// With the manager disabled, the reward stays pending, and the next check after enabling
		// pays it.
		pop.CheckPoint();
		manager.enabled = true;
		pop.CheckPoint();
		Assert.Equal(3, db.player.fish);
	}

	[Fact]
	public void RewardOfZeroAddsNothing()
	{
		OfferwallScene();
		Only(OfferwallSource.POPcorn);
		IgaworksUnityPluginAOS.CreditReward(0);
		manager.ShowOfferwall();
		Assert.Equal(0, db.player.fish);
		// A zero reward adds no fish, posts no reward message, and saves nothing under "fish".
		Assert.Single(messages.texts);
		Assert.False(PlayerPrefs.HasKey("fish"));
	}

	[Fact]
	public void SponsorPayHandlerStartsSdkWithDeviceIdAndLogging()
	{
		Add<PluginManager>("PluginManager");
		GameObject s = new GameObject("SponsorPay");
		s.AddComponent<SponsorPayPluginMonoBehaviour>();
		RecordingSPHandler handler = s.AddComponent<RecordingSPHandler>();
		EngineHost.Step();
		SponsorPayPlugin plugin = SponsorPayPluginMonoBehaviour.PluginInstance;
		Assert.Equal("YOUR_SPONSORPAY_APP_ID", plugin.appId);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, plugin.userId);
		Assert.True(plugin.loggingEnabled);
		// A native exception from the SDK reaches the handler's override.
		plugin.RaiseNativeException("boom");
		Assert.Equal("boom", handler.received);
	}

	public class RecordingSPHandler : SponsorPayPluginHandler
	{
		public string received;
		public override void OnNativeExceptionReceivedFromSDK(string message) { received = message; }
	}

	WatchInterstialManager InterstitialScene(out AudienceNetworkPlugin fb)
	{
		fb = Add<AudienceNetworkPlugin>("Facebook");
		WatchInterstialManager w = Add<WatchInterstialManager>("Interstitials");
		w.facebookPluginGO = fb.gameObject;
		EngineHost.Step();
		return w;
	}

	[Fact]
	public void InterstitialShowsOneReadyNetworkAndCachesWhenNoneShown()
	{
		AudienceNetworkPlugin fb;
		WatchInterstialManager w = InterstitialScene(out fb);
		// The first call finds no ad ready, so it shows nothing. It caches AdMob, both Chartboost
		// locations and both Audience Network placements.
		w.showInterstial("GameOver");
		Assert.Equal(0, AdMobAndroid.interstitialsShown + ChartboostAndroid.shownInterstitials.Count + fb.shownAds.Count);
		Assert.True(AdMobAndroid.isInterstitalReady());
		Assert.True(ChartboostAndroid.hasCachedInterstitial("GameOver") && ChartboostAndroid.hasCachedInterstitial("BaseMenu"));
		Assert.True(fb.IsAdCached(FB_MAIN) && fb.IsAdCached(FB_RESULT));
		for (int i = 1; i <= 3; i++)   // three, then two, then one ready
		{
			w.showInterstial("GameOver");
			Assert.Equal(i, AdMobAndroid.interstitialsShown + ChartboostAndroid.shownInterstitials.Count + fb.shownAds.Count);
		}
		// GameOver uses the main-menu placement on the Audience Network side. The next call
		// re-caches after all three ads have been used.
		Assert.Equal(new[] { FB_MAIN }, fb.shownAds);
		Assert.Equal(new[] { "GameOver" }, ChartboostAndroid.shownInterstitials);
		w.showInterstial("GameOver");
		Assert.True(AdMobAndroid.isInterstitalReady() && ChartboostAndroid.hasCachedInterstitial("GameOver"));
	}

	[Fact]
	public void InterstitialAnswersAnalyticsEventOnlyWhileEnabled()
	{
		AudienceNetworkPlugin fb;
		WatchInterstialManager w = InterstitialScene(out fb);
		// With these parameters only the Audience Network ad is chosen, and BaseMenu maps to the
		// result-menu placement.
		w.SetInterstitialParameters(0, 0, 1);
		w.showInterstial("BaseMenu");
		Analytics.AdMobShowInterstialEvent("BaseMenu");
		Assert.Equal(new[] { FB_RESULT }, fb.shownAds);
		w.enabled = false;
		// Disabling the manager removes its handler, so the event returns to null.
		Assert.Null(Analytics.AdMobShowInterstialEvent);
	}

	[Fact]
	public void FacebookIsNotReadyForOtherLocationsAndZeroWeightsShowNothing()
	{
		AudienceNetworkPlugin fb;
		WatchInterstialManager w = InterstitialScene(out fb);
		w.showInterstial("TitleMenu");
		ChartboostAndroid.cacheInterstitial("TitleMenu");
		w.SetInterstitialParameters(0, 0, 1);
		// Only the Audience Network is chosen, but it has no TitleMenu placement, so nothing is
		// shown even though Chartboost is cached.
		w.showInterstial("TitleMenu");
		Assert.Empty(fb.shownAds);
		Assert.Equal(0, AdMobAndroid.interstitialsShown + ChartboostAndroid.shownInterstitials.Count);
	}

	[Fact]
	public void MoreGamesCachesTitleMenuAtStartAndShowsIt()
	{
		MoreGamesManager m = Add<MoreGamesManager>("MoreGames");
		EngineHost.Step();
		Assert.True(m.hasCachedMoreApps("TitleMenu"));
		m.ShowMoreApps("TitleMenu");
		Assert.Equal(new[] { "TitleMenu" }, ChartboostAndroid.shownMoreApps);
		// Showing the more-apps screen uses up the TitleMenu cache.
		Assert.False(m.hasCachedMoreApps("TitleMenu"));
	}

	GooglePlayServicesMgr GoogleScene()
	{
		Add<DebugMgr>("Debug").isOn = true;
		GooglePlayServicesMgr g = Add<GooglePlayServicesMgr>("GooglePlay");
		EngineHost.Step();
		return g;
	}

	[Fact]
	public void GooglePlaySignsInAtStartReloadsDataAndSignsOut()
	{
		GooglePlayServicesMgr g = GoogleScene();
		Assert.True(g.isSignedIn());
		// Signing in at start also reloads the data once.
		Assert.Equal(1, PlayGameServices.dataReloads);
		g.SignOut();
		Assert.False(g.isSignedIn());
	}

	[Fact]
	public void AchievementsSignInFirstThenShowAndUnlockClampedIndex()
	{
		GooglePlayServicesMgr g = GoogleScene();
		AchievementsManager a = Add<AchievementsManager>("Achievements");
		EngineHost.Step();
		g.SignOut();
		// When signed out, the first call only signs in and shows nothing; the second call shows.
		a.ShowAchievements();
		Assert.True(g.isSignedIn());
		Assert.Equal(0, PlayGameServices.achievementsShown);
		a.ShowAchievements();
		Assert.Equal(1, PlayGameServices.achievementsShown);
		// Indices are clamped to the ends of the id list: 99 unlocks id 37 and -3 unlocks id 01.
		a.UnlockAchievement(99);
		a.UnlockAchievement(-3);
		Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_37", "YOUR_ACHIEVEMENT_ID_01" }, PlayGameServices.unlockedAchievementIds);
		Assert.Contains(EngineHost.Logs, l => l.condition == "unlockAchievementSucceededEvent. achievementId: YOUR_ACHIEVEMENT_ID_37, newlyUnlocked: True");
	}

	[Fact]
	public void LeaderboardsSignInFirstThenShowAndSubmitScore()
	{
		GooglePlayServicesMgr g = GoogleScene();
		LeaderboardsManager l = Add<LeaderboardsManager>("Leaderboards");
		g.SignOut();
		l.ShowLeaderboards();
		Assert.True(g.isSignedIn());
		Assert.Equal(0, PlayGameServices.leaderboardsShown);
		l.ShowLeaderboards();
		Assert.Equal(1, PlayGameServices.leaderboardsShown);
		l.SubmitScore(500);
		// The score is stored as the best for the leaderboard id, and the success is logged with
		// "score: 500".
		Assert.Equal(500, PlayGameServices.bestScores["YOUR_LEADERBOARD_ID"]);
		Assert.Contains(EngineHost.Logs, e => e.condition.Contains("score: 500"));
	}
}
