// Stand-in for Prime31's Play Game Services plugin (Google Play Games): PlayGameServices, GPGManager and its data classes.
// No Google service here: the plugin keeps the signed-in state, unlocked achievements and best scores in memory
// and raises GPGManager's events at once, as the real plugin does when the service answers.
#pragma warning disable 67   // events the stand-in never raises (no network failures)
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public enum GPGToastPlacement
	{
		Top,
		Bottom,
		Center
	}

	public class GPGPlayerInfo
	{
	}

	public class GPGScore
	{
	}

	public class GPGLeaderboardMetadata
	{
		public string leaderboardId;
	}

	public class GPGAchievementMetadata
	{
		public string achievementId;
		public int state;   // 0 unlocked, as GPG's state
	}

	public static class PlayGameServices
	{
		static PlayGameServices() { EngineHost.resetting += Reset; }

		static bool signedIn;

		// test's part: what the service holds and how often its screens were shown
		public static List<string> unlockedAchievementIds = new List<string>();
		public static Dictionary<string, long> bestScores = new Dictionary<string, long>();
		public static int achievementsShown;
		public static int leaderboardsShown;

		// the player signs in at once
		public static void authenticate()
		{
			signedIn = true;
			GPGManager.authenticationSucceeded(SystemInfo.deviceUniqueIdentifier);
		}

		public static bool isSignedIn()
		{
			return signedIn;
		}

		public static void signOut()
		{
			signedIn = false;
			GPGManager.userSignedOut();
		}

		// no native log or toast here
		public static void enableDebugLog(bool shouldEnable)
		{
		}

		public static void setWelcomeBackToastSettings(GPGToastPlacement placement, int offset)
		{
		}

		// the data is kept here, so there is nothing to fetch; test's part: how often it was asked for
		public static int dataReloads;
		public static void reloadAchievementAndLeaderboardData()
		{
			dataReloads++;
		}

		/// <summary>
		/// Lists only the achievements unlocked here; the real plugin lists every achievement of
		/// the game, locked ones included.
		/// </summary>
		public static List<GPGAchievementMetadata> getAllAchievementMetadata()
		{
			List<GPGAchievementMetadata> list = new List<GPGAchievementMetadata>();
			foreach (string id in unlockedAchievementIds)
				list.Add(new GPGAchievementMetadata { achievementId = id, state = 0 });
			return list;
		}

		/// <summary>
		/// Only counts the call; the real plugin opens the Google Play Games achievements screen.
		/// </summary>
		public static void showAchievements()
		{
			achievementsShown++;
		}

		/// <summary>
		/// showsCompletionNotification is ignored, so no unlock notification appears.
		/// </summary>
		public static void unlockAchievement(string achId, bool showsCompletionNotification)
		{
			if (!signedIn)
			{
				GPGManager.unlockAchievementFailed(achId, "not signed in");
				return;
			}
			bool newlyUnlocked = !unlockedAchievementIds.Contains(achId);
			if (newlyUnlocked)
				unlockedAchievementIds.Add(achId);
			GPGManager.unlockAchievementSucceeded(achId, newlyUnlocked);
		}

		/// <summary>
		/// Lists only leaderboards that received a score here, not every leaderboard of the game as
		/// the real plugin does.
		/// </summary>
		public static List<GPGLeaderboardMetadata> getAllLeaderboardMetadata()
		{
			List<GPGLeaderboardMetadata> list = new List<GPGLeaderboardMetadata>();
			foreach (string id in bestScores.Keys)
				list.Add(new GPGLeaderboardMetadata { leaderboardId = id });
			return list;
		}

		/// <summary>
		/// Only counts the call; no leaderboards screen opens.
		/// </summary>
		public static void showLeaderboards()
		{
			leaderboardsShown++;
		}

		public static void submitScore(string leaderboardId, long score)
		{
			if (!signedIn)
			{
				GPGManager.submitScoreFailed(leaderboardId, "not signed in");
				return;
			}
			bool newBest = !bestScores.ContainsKey(leaderboardId) || score > bestScores[leaderboardId];
			if (newBest)
				bestScores[leaderboardId] = score;
			Dictionary<string, object> report = new Dictionary<string, object>();
			report["leaderboardId"] = leaderboardId;
			report["score"] = score;
			report["newBest"] = newBest;
			GPGManager.submitScoreSucceeded(leaderboardId, report);
		}

		// forgotten on EngineHost.Reset
		static void Reset()
		{
			signedIn = false;
			unlockedAchievementIds.Clear();
			bestScores.Clear();
			achievementsShown = 0;
			leaderboardsShown = 0;
			dataReloads = 0;
		}
	}

	public class GPGManager
	{
		static GPGManager() { EngineHost.resetting += ClearEvents; }

		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action licenseCheckFailedEvent;
		public static event Action<string> profileImageLoadedAtPathEvent;
		public static event Action<string> finishedSharingEvent;
		public static event Action<GPGPlayerInfo, string> loadPlayerCompletedEvent;
		public static event Action userSignedOutEvent;
		public static event Action<string, string> submitScoreFailedEvent;
		public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
		public static event Action<string, string> loadScoresFailedEvent;
		public static event Action<List<GPGScore>> loadScoresSucceededEvent;
		public static event Action<string, string> unlockAchievementFailedEvent;
		public static event Action<string, bool> unlockAchievementSucceededEvent;
		public static event Action<string, string> incrementAchievementFailedEvent;
		public static event Action<string, bool> incrementAchievementSucceededEvent;
		public static event Action<string, string> revealAchievementFailedEvent;
		public static event Action<string> revealAchievementSucceededEvent;

		internal static void authenticationSucceeded(string playerId) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId); }
		internal static void userSignedOut() { if (userSignedOutEvent != null) userSignedOutEvent(); }
		internal static void submitScoreFailed(string leaderboardId, string error) { if (submitScoreFailedEvent != null) submitScoreFailedEvent(leaderboardId, error); }
		internal static void submitScoreSucceeded(string leaderboardId, Dictionary<string, object> report) { if (submitScoreSucceededEvent != null) submitScoreSucceededEvent(leaderboardId, report); }

		internal static void unlockAchievementFailed(string achId, string error) { if (unlockAchievementFailedEvent != null) unlockAchievementFailedEvent(achId, error); }
		internal static void unlockAchievementSucceeded(string achId, bool newlyUnlocked) { if (unlockAchievementSucceededEvent != null) unlockAchievementSucceededEvent(achId, newlyUnlocked); }

		static void ClearEvents()
		{
			authenticationSucceededEvent = null;
			userSignedOutEvent = null;
			submitScoreFailedEvent = null;
			submitScoreSucceededEvent = null;
			unlockAchievementFailedEvent = null;
			unlockAchievementSucceededEvent = null;
		}
	}
}
