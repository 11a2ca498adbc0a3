/*
 * Submits scores to one Play Games leaderboard and opens the leaderboards screen, asking
 * GooglePlayServicesMgr to sign in when no player is signed in. Instance() finds the scene's
 * component lazily. OnEnable and OnDisable pair the subscriptions to GPGManager's score events,
 * whose handlers either log results or ignore them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;

[System.Serializable]
public class LeaderboardsManager : MonoBehaviour
{
    [System.NonSerialized]
	private static LeaderboardsManager instance;
    /// <summary>
    /// Every SubmitScore call goes to this one leaderboard id.
    /// </summary>
    string leaderboardsId = "YOUR_LEADERBOARD_ID";

    public static LeaderboardsManager Instance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType(typeof(LeaderboardsManager)) as LeaderboardsManager;
        }
        return instance;
    }

    public virtual void OnEnable()
    {
        GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
        GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
        GPGManager.loadScoresFailedEvent += loadScoresFailedEvent;
        GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;
    }

    public virtual void OnDisable()
    {
        GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
        GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
        GPGManager.loadScoresFailedEvent -= loadScoresFailedEvent;
        GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
    }

    // Use this for initialization
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

    public virtual void ShowLeaderboards()
    {
        // Signed out: only authentication starts, and the screen is not opened on this call.
        if (!PlayGameServices.isSignedIn())
        {
            GooglePlayServicesMgr.Instance().Authenticate();
        }
        else
        {
            List<GPGLeaderboardMetadata> metadata = PlayGameServices.getAllLeaderboardMetadata();
            PlayGameServices.showLeaderboards();
        }
    }

    public virtual void SubmitScore(int score)
    {
        // Returns immediately; the outcome arrives later through submitScoreSucceededEvent, which
        // logs the score report, or through submitScoreFailedEvent.
        PlayGameServices.submitScore(leaderboardsId, score);
    }

    /// <summary>
    /// Failed submissions are neither logged nor retried.
    /// </summary>
    void submitScoreFailedEvent(string leaderboardId, string error)
    {

    }

    void submitScoreSucceededEvent(string leaderboardId, Dictionary<string, object> scoreReport)
    {
        Prime31.Utils.logObject(scoreReport);
    }

    void loadScoresFailedEvent(string leaderboardId, string error)
    {
        DebugMgr.Log("loadScoresFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error);
    }

    /// <summary>
    /// Receives scores from load requests made elsewhere; this class itself never requests them.
    /// </summary>
    void loadScoresSucceededEvent(List<GPGScore> scores)
    {
        Prime31.Utils.logObject(scores);
    }
}
