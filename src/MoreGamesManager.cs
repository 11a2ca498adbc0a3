/*
 * Starts Chartboost on Android and preloads its more-apps page for the title menu so it can appear
 * without a load delay. Callers check hasCachedMoreApps and call ShowMoreApps with the same
 * location string used for caching. Chartboost reports caching and closing through events that
 * OnEnable subscribes and OnDisable removes; the handlers here are empty.
 */
using UnityEngine;
using System;
using Prime31;
using Stats;

[System.Serializable]
public class MoreGamesManager : MonoBehaviour
{
    [System.NonSerialized]
	private static MoreGamesManager instance;

    public static MoreGamesManager Instance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType(typeof(MoreGamesManager)) as MoreGamesManager;
        }
        return instance;
    }

    public virtual void OnEnable()
    {
        ChartboostAndroidManager.didCacheMoreAppsEvent += didCacheMoreAppsEvent;
        ChartboostAndroidManager.didFailToCacheMoreAppsEvent += didFailToCacheMoreAppsEvent;
        ChartboostAndroidManager.didFinishMoreAppsEvent += didFinishMoreAppsEvent;
    }

    public virtual void OnDisable()
    {
        ChartboostAndroidManager.didCacheMoreAppsEvent -= didCacheMoreAppsEvent;
        ChartboostAndroidManager.didFailToCacheMoreAppsEvent -= didFailToCacheMoreAppsEvent;
        ChartboostAndroidManager.didFinishMoreAppsEvent -= didFinishMoreAppsEvent;
    }

    // Use this for initialization
    public virtual void Start()
    {
        // I need to preload moregames ad.
        string chartBoostAppID = "YOUR_CHARTBOOST_APP_ID";
        string chartBoostaAppSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";

        // init must come before the cache request below; the third argument is the same one
        // WatchInterstialManager fills from its first-session flag.
        ChartboostAndroid.init(chartBoostAppID, chartBoostaAppSignature, true);
        ChartboostAndroid.setImpressionsUseActivities(true);

        // Location names must match exactly between caching, checking and showing, so only
        // TitleMenu is preloaded here.
        string location = "TitleMenu";
        CacheMoreApps(location);
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

    public virtual void CacheMoreApps(string location)
    {
        ChartboostAndroid.cacheMoreApps(location);
    }

    public virtual bool hasCachedMoreApps(string location)
    {
        return ChartboostAndroid.hasCachedMoreApps(location);
    }

    public virtual void ShowMoreApps(string location)
    {
        ChartboostAndroid.showMoreApps(location);
    }


    //////////////////////////////////////////
    // MORE GAME
    //////////////////////////////////////////
    public virtual void didCacheMoreAppsEvent(string location)
    {
    }

    /// <summary>
    /// A failed cache is not retried here; another CacheMoreApps call is needed.
    /// </summary>
    public virtual void didFailToCacheMoreAppsEvent(string location, string error)
    {
    }

    public virtual void didFinishMoreAppsEvent(string location, string reason)
    {
    }
}
