/*
 * Unlocks Google Play Games achievements by their position in a fixed id list and opens the
 * platform achievements screen, first asking GooglePlayServicesMgr to sign in when no player is
 * signed in. Other code reaches the scene's single component through Instance(), which finds it
 * lazily. Start fills achievementIds, so UnlockAchievement depends on Start having run. OnEnable
 * and OnDisable attach and detach handlers for GPGManager's unlock, increment and reveal results,
 * and those handlers only write to the log.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;

[System.Serializable]
public class AchievementsManager : MonoBehaviour
{
    /// <summary>
    /// Shared cache for Instance(); once it is set, later lookups skip the scene search.
    /// </summary>
    [System.NonSerialized]
	private static AchievementsManager instance;
    /// <summary>
    /// Anything assigned to this in the Inspector is replaced in Start.
    /// </summary>
    public string[] achievementIds;

    /// <summary>
    /// On first use this searches the loaded scene with FindObjectOfType; if no component exists it
    /// returns null and searches again on the next call.
    /// </summary>
    public static AchievementsManager Instance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType(typeof(AchievementsManager)) as AchievementsManager;
        }
        return instance;
    }

    /// <summary>
    /// Handlers are added here and removed in OnDisable, so a disabled or destroyed component stops
    /// receiving these static events; without the matching removal, each result would be logged
    /// twice after a re-enable.
    /// </summary>
    public virtual void OnEnable()
    {
        GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
        GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;
        GPGManager.incrementAchievementFailedEvent += incrementAchievementFailedEvent;
        GPGManager.incrementAchievementSucceededEvent += incrementAchievementSucceededEvent;
        GPGManager.revealAchievementFailedEvent += revealAchievementFailedEvent;
        GPGManager.revealAchievementSucceededEvent += revealAchievementSucceededEvent;
    }

    public virtual void OnDisable()
    {
        GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailedEvent;
        GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceededEvent;
        GPGManager.incrementAchievementFailedEvent -= incrementAchievementFailedEvent;
        GPGManager.incrementAchievementSucceededEvent -= incrementAchievementSucceededEvent;
        GPGManager.revealAchievementFailedEvent -= revealAchievementFailedEvent;
        GPGManager.revealAchievementSucceededEvent -= revealAchievementSucceededEvent;
    }

    // Use this for initialization
    public virtual void Start()
    {
        // UnlockAchievement takes a position in this array, so reordering or inserting entries
        // changes which achievement each index unlocks; with 37 entries the valid indices are 0 to
        // 36.
        achievementIds = new string[]
        {
            // rookie
        "YOUR_ACHIEVEMENT_ID_01",
            // inceptor
        "YOUR_ACHIEVEMENT_ID_02",
            // alpha warrior
        "YOUR_ACHIEVEMENT_ID_03",
            // annihilator
        "YOUR_ACHIEVEMENT_ID_04",
            // Destroyer
        "YOUR_ACHIEVEMENT_ID_05",
            // Good Shooter
        "YOUR_ACHIEVEMENT_ID_06",
            // great shooter
        "YOUR_ACHIEVEMENT_ID_07",
            // 몬스터 브레이커
        "YOUR_ACHIEVEMENT_ID_08",
            // 모비안 비스타
        "YOUR_ACHIEVEMENT_ID_09",
            // 배로 성설
        "YOUR_ACHIEVEMENT_ID_10",
            // 거석 행렬
        "YOUR_ACHIEVEMENT_ID_11",
            // 수확의 시간 
        "YOUR_ACHIEVEMENT_ID_12",
            // 스테이지 정글
        "YOUR_ACHIEVEMENT_ID_13",
            // 화산 용암지대
        "YOUR_ACHIEVEMENT_ID_14",
            // 아르테미스
        "YOUR_ACHIEVEMENT_ID_15",
            // 코드네임 티탄
        "YOUR_ACHIEVEMENT_ID_16",
            // 폐허의 도시
        "YOUR_ACHIEVEMENT_ID_17",
            // 여정의 끝
        "YOUR_ACHIEVEMENT_ID_18",
            // Veteran Pilot
        "YOUR_ACHIEVEMENT_ID_19",
            // Great Attack 
        "YOUR_ACHIEVEMENT_ID_20",
            // Good Tackling
        "YOUR_ACHIEVEMENT_ID_21",
            // First Boss
        "YOUR_ACHIEVEMENT_ID_22",
            // Boss Breaker
        "YOUR_ACHIEVEMENT_ID_23",
            // Mechanoid Vanguard
        "YOUR_ACHIEVEMENT_ID_24",
            // Bird's Eye View 
        "YOUR_ACHIEVEMENT_ID_25",
            // Boulder Guardian 
        "YOUR_ACHIEVEMENT_ID_26",
            // Great Harvest
        "YOUR_ACHIEVEMENT_ID_27",
            // Naive Trash Buster
        "YOUR_ACHIEVEMENT_ID_28",
            // India's Summer
        "YOUR_ACHIEVEMENT_ID_29",
            // Stage Recap 
        "YOUR_ACHIEVEMENT_ID_30",
            // Lava Fort
        "YOUR_ACHIEVEMENT_ID_31",
            // Artemis 
        "YOUR_ACHIEVEMENT_ID_32",
            // Titan 
        "YOUR_ACHIEVEMENT_ID_33",
            // City of Ruins 
        "YOUR_ACHIEVEMENT_ID_34",
            // Pale Blue Dot 
        "YOUR_ACHIEVEMENT_ID_35",
            // More to come...
        "YOUR_ACHIEVEMENT_ID_36",
            // Hackerman
        "YOUR_ACHIEVEMENT_ID_37"
	};
    }
    

    // Update is called once per frame
    public virtual void Update()
    {

    }

    public virtual void ShowAchievements()
    {
        // When signed out, this only starts authentication and returns; the screen opens on a
        // later call once sign-in has succeeded.
        if (!PlayGameServices.isSignedIn())
        {
            // Manually log in and show achievements once done
            GooglePlayServicesMgr.Instance().Authenticate();
        }
        else
        {
            // The metadata is fetched only so Prime31.Utils.logObject can write it out before the
            // screen opens.
            List<GPGAchievementMetadata> metadata = PlayGameServices.getAllAchievementMetadata();
            Prime31.Utils.logObject(metadata);
            PlayGameServices.showAchievements();
        }
    }

    public virtual void UnlockAchievement(int _achievementIndex)
    {
        // Passed through to unlockAchievement as its notification flag.
        bool showsCompletionNotification = true;

        // Out-of-range indices are clamped instead of rejected: with 37 ids, -3 unlocks index 0
        // and 50 unlocks index 36. An empty array gives a maximum of -1, and the indexing below
        // then throws.
        _achievementIndex = Mathf.Clamp(_achievementIndex, 0, achievementIds.Length - 1);
        // The result arrives later through unlockAchievementSucceededEvent or
        // unlockAchievementFailedEvent.
        PlayGameServices.unlockAchievement(achievementIds[_achievementIndex], showsCompletionNotification);
    }

    /// <summary>
    /// These handlers only log the result; OnEnable subscribes them to GPGManager's events.
    /// </summary>
    void unlockAchievementFailedEvent(string achievementId, string error)
    {
        Debug.Log("unlockAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
    }

    void unlockAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
    {
        Debug.Log("unlockAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked);
    }

    void incrementAchievementFailedEvent(string achievementId, string error)
    {
        Debug.Log("incrementAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
    }

    void incrementAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
    {
        Debug.Log("incrementAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked);
    }

    void revealAchievementFailedEvent(string achievementId, string error)
    {
        Debug.Log("revealAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
    }

    void revealAchievementSucceededEvent(string achievementId)
    {
        Debug.Log("revealAchievementSucceededEvent: " + achievementId);
    }
}
