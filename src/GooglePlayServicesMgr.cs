using UnityEngine;
using System;
using Prime31;

[System.Serializable]
public class GooglePlayServicesMgr : MonoBehaviour
{
    [System.NonSerialized]
	private static GooglePlayServicesMgr instance;

    /// <summary>
    /// This returns null if no GooglePlayServicesMgr is in the scene, and the other managers call
    /// Authenticate on the result without checking.
    /// </summary>
    public static GooglePlayServicesMgr Instance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType(typeof(GooglePlayServicesMgr)) as GooglePlayServicesMgr;
        }
        return instance;
    }

    /// <summary>
    /// Subscriptions live between OnEnable and OnDisable so that a disabled or destroyed manager is
    /// not called back by the static events.
    /// </summary>
    public virtual void OnEnable()
    {
        // These events are common between both Google Play Game Services and iOS Game Center
        GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += authenticationFailedEvent;
        GPGManager.licenseCheckFailedEvent += licenseCheckFailedEvent;
        GPGManager.profileImageLoadedAtPathEvent += profileImageLoadedAtPathEvent;
        GPGManager.finishedSharingEvent += finishedSharingEvent;
        GPGManager.loadPlayerCompletedEvent += loadPlayerCompletedEvent;
        GPGManager.userSignedOutEvent += userSignedOutEvent;
    }

    /// <summary>
    /// Each handler added in OnEnable must be removed here, or the static events keep a reference
    /// to this object.
    /// </summary>
    public virtual void OnDisable()
    {
        // These events are common between both Google Play Game Services and iOS Game Center
        GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
        GPGManager.licenseCheckFailedEvent -= licenseCheckFailedEvent;
        GPGManager.profileImageLoadedAtPathEvent -= profileImageLoadedAtPathEvent;
        GPGManager.finishedSharingEvent -= finishedSharingEvent;
        GPGManager.loadPlayerCompletedEvent -= loadPlayerCompletedEvent;
        GPGManager.userSignedOutEvent -= userSignedOutEvent;
    }

    // Use this for initialization
    public virtual void Start()
    {
        // DebugMgr is not singleton, so if there is no DebugMgr instance, the 'DebugMgr.IsOn' raises exception
        if(DebugMgr.IsOn)
            PlayGameServices.enableDebugLog(true);

        // The welcome-back toast is placed at the bottom of the screen with an offset of 50.
        PlayGameServices.setWelcomeBackToastSettings(GPGToastPlacement.Bottom, 50);

        // auto sign in every startup
        Authenticate();
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

    /// <summary>
    /// Sign-in requests from ShowAchievements, ShowLeaderboards and Start all go through this
    /// method.
    /// </summary>
    public virtual void Authenticate()
    {
        PlayGameServices.authenticate();
    }

    public virtual void SignOut()
    {
        PlayGameServices.signOut();
    }

    public virtual bool isSignedIn()
    {
        return PlayGameServices.isSignedIn();
    }
    /// <summary>
    /// After sign-in, achievement and leaderboard data are reloaded so that the shown lists match
    /// the new account.
    /// </summary>
    void authenticationSucceededEvent(string param)
    {
        // reload game services data
        PlayGameServices.reloadAchievementAndLeaderboardData();
    }

    void authenticationFailedEvent(string error)
    {
    }

    void licenseCheckFailedEvent()
    {
    }

    void profileImageLoadedAtPathEvent(string path)
    {
    }

    void finishedSharingEvent(string errorOrNull)
    {
        DebugMgr.Log("finishedSharingEvent. errorOrNull param: " + errorOrNull);
    }

    void loadPlayerCompletedEvent(GPGPlayerInfo playerInfo, string error)
    {
        if (playerInfo != null)
            Prime31.Utils.logObject(playerInfo);
    }

    void userSignedOutEvent()
    {
    }
}
