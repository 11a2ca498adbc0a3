/*
 * Picks which interstitial ad network shows when Analytics.AdMobShowInterstialEvent requests one
 * for a location. Among AdMob, Chartboost and the Facebook Audience Network plugin, it checks
 * which have an ad loaded and draws one at random in proportion to the three weights. Start
 * initializes Chartboost and takes the Facebook plugin from facebookPluginGO, so showInterstial
 * depends on Start having run. When no ad is shown, cacheInterstitial requests whatever is not
 * loaded so a later request can succeed. The AdMob and Chartboost event handlers are subscribed in
 * OnEnable and removed in OnDisable but have empty bodies.
 */
using UnityEngine;
using System;
using Prime31;
using Stats;

[System.Serializable]
public class WatchInterstialManager : MonoBehaviour
{
    [System.NonSerialized]
    private static WatchInterstialManager instance;

    private string AdMobPublisherID;
    /// <summary>
    /// AdMob interstitial unit id, set in Start and used by cacheInterstitial.
    /// </summary>
    private string AdMobAppID;

    private string chartBoostAppID;
    private string chartBoostaAppSignature;

    /// <summary>
    /// Passed as the third argument to ChartboostAndroid.init in Start.
    /// </summary>
    private bool SHOULD_REQUEST_INTERSTITIALS_IN_FIRST_SESSION = true;

    public System.Action interstialStartShowing;

    /// <summary>
    /// These are relative odds: with CBShowWeight 2, the others 1 and all three networks ready,
    /// Random.Range(0, 4) picks 0 or 1 for Chartboost, 2 for AdMob and 3 for Facebook. A weight of
    /// 0 keeps that network from being shown.
    /// </summary>
    public int CBShowWeight = 1;    // default 1이므로 비율대로 조정하려면 해당 리소스의 클래스에서 배수를 알맞게 조정해줘야한다.
    public int AdMobShowWeight = 1;
    public int FBShowWeight = 1;

    public GameObject facebookPluginGO;
    /// <summary>
    /// Facebook placements are chosen by location: GameOver uses FB_MAINMENU_ID and BaseMenu uses
    /// FB_RESULTMENU_ID.
    /// </summary>
    private string FB_MAINMENU_ID = "YOUR_FACEBOOK_MAINMENU_PLACEMENT_ID";
    private string FB_RESULTMENU_ID = "YOUR_FACEBOOK_RESULTMENU_PLACEMENT_ID";
    /// <summary>
    /// Null until Start runs, so IsFacebookReady, ShowFacebookAd and cacheInterstitial throw if
    /// they are reached earlier.
    /// </summary>
    private AudienceNetworkPlugin facebookPlugin;

    // inspector debug
    float testTimer;

    public static WatchInterstialManager Instance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType(typeof(WatchInterstialManager)) as WatchInterstialManager;
        }
        return instance;
    }

    public virtual void OnEnable()
    {
        AdMobAndroidManager.dismissingScreenEvent += dismissingScreenEvent;
        AdMobAndroidManager.failedToReceiveAdEvent += failedToReceiveAdEvent;
        AdMobAndroidManager.leavingApplicationEvent += leavingApplicationEvent;
        AdMobAndroidManager.presentingScreenEvent += presentingScreenEvent;
        AdMobAndroidManager.receivedAdEvent += receivedAdEvent;

        AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
        AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
        AdMobAndroidManager.interstitialLeavingApplicationEvent += interstitialLeavingApplicationEvent;
        AdMobAndroidManager.interstitialPresentingScreenEvent += interstitialPresentingScreenEvent;
        AdMobAndroidManager.interstitialReceivedAdEvent += interstitialReceivedAdEvent;

        ChartboostAndroidManager.didCacheInterstitialEvent += didCacheInterstitialEvent;
        ChartboostAndroidManager.didFailToCacheInterstitialEvent += didFailToLoadInterstitialEvent;
        ChartboostAndroidManager.didFinishInterstitialEvent += didFinishInterstitialEvent;

        // This subscription is the entry point: each request runs showInterstial with its
        // location.
        Analytics.AdMobShowInterstialEvent += showInterstial;
    }

    public virtual void OnDisable()
    {
        AdMobAndroidManager.dismissingScreenEvent -= dismissingScreenEvent;
        AdMobAndroidManager.failedToReceiveAdEvent -= failedToReceiveAdEvent;
        AdMobAndroidManager.leavingApplicationEvent -= leavingApplicationEvent;
        AdMobAndroidManager.presentingScreenEvent -= presentingScreenEvent;
        AdMobAndroidManager.receivedAdEvent -= receivedAdEvent;

        AdMobAndroidManager.interstitialDismissingScreenEvent -= interstitialDismissingScreenEvent;
        AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
        AdMobAndroidManager.interstitialLeavingApplicationEvent -= interstitialLeavingApplicationEvent;
        AdMobAndroidManager.interstitialPresentingScreenEvent -= interstitialPresentingScreenEvent;
        AdMobAndroidManager.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;

        ChartboostAndroidManager.didCacheInterstitialEvent -= didCacheInterstitialEvent;
        ChartboostAndroidManager.didFailToCacheInterstitialEvent -= didFailToLoadInterstitialEvent;
        ChartboostAndroidManager.didFinishInterstitialEvent -= didFinishInterstitialEvent;

        Analytics.AdMobShowInterstialEvent -= showInterstial;
    }

    // Use this for initialization
    public virtual void Start()
    {
        AdMobPublisherID = "YOUR_ADMOB_PUBLISHER_ID";
        AdMobAppID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

        chartBoostAppID = "YOUR_CHARTBOOST_APP_ID";
        chartBoostaAppSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";

        ChartboostAndroid.init(chartBoostAppID, chartBoostaAppSignature, SHOULD_REQUEST_INTERSTITIALS_IN_FIRST_SESSION);
        ChartboostAndroid.setImpressionsUseActivities(true);

        // facebookPluginGO must be assigned and carry an AudienceNetworkPlugin; otherwise this
        // line or the next one throws.
        facebookPlugin = (AudienceNetworkPlugin)facebookPluginGO.GetComponent(typeof(AudienceNetworkPlugin));
        facebookPlugin.AddTestDevice("YOUR_TEST_DEVICE_ID_1");
        facebookPlugin.AddTestDevice("YOUR_TEST_DEVICE_ID_2");
        facebookPlugin.AddTestDevice("YOUR_TEST_DEVICE_ID_3");
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Counts up and returns to 0 once it reaches 5 seconds.
        testTimer += Time.deltaTime;
        if (testTimer >= 5)
        {
            testTimer = 0;
        }
    }

    /// <summary>
    /// Takes effect on the next showInterstial call.
    /// </summary>
    public virtual void SetInterstitialParameters(int _CBShowWeight, int _AdMobShowWeight, int _FBShowWeight)
    {
        CBShowWeight = _CBShowWeight;
        AdMobShowWeight = _AdMobShowWeight;
        FBShowWeight = _FBShowWeight;
    }

    public virtual void showInterstial(string location)
    {
        int pickedWeight = 0;

        bool isAdMobReady = AdMobAndroid.isInterstitalReady();
        bool isChartboostReady = ChartboostAndroid.hasCachedInterstitial(location);
        bool isFacebookReady = IsFacebookReady(location);

        // The branches run from all three networks ready, through each ready pair, down to at most
        // one ready. Only the first matching branch is tried, and if it shows nothing, control
        // falls through to cacheInterstitial.
        if (AdMobAndroid.isInterstitalReady() && ChartboostAndroid.hasCachedInterstitial(location) && IsFacebookReady(location))
        {
            // Random.Range with ints excludes the maximum. If every weight is 0 the range is
            // empty, Random.Range returns 0, no test below passes and nothing is shown.
            pickedWeight = UnityEngine.Random.Range(0, (CBShowWeight + AdMobShowWeight + FBShowWeight));
            if (pickedWeight < CBShowWeight && CBShowWeight != 0)
            {
                ChartboostAndroid.showInterstitial(location);
                return;
            }
            else if (pickedWeight < (CBShowWeight + AdMobShowWeight) && AdMobShowWeight != 0)
            {
                AdMobAndroid.displayInterstital();
                return;
            }
            else if (FBShowWeight != 0)
            {
                ShowFacebookAd(location);
                return;
            }
        }
        else if (AdMobAndroid.isInterstitalReady() && ChartboostAndroid.hasCachedInterstitial(location))
        {
            // Example: CBShowWeight 1 and AdMobShowWeight 3 give picks 0 to 3, so 0 shows
            // Chartboost and 1 to 3 show AdMob.
            pickedWeight = UnityEngine.Random.Range(0, (CBShowWeight + AdMobShowWeight));
            if (pickedWeight < CBShowWeight && CBShowWeight != 0)
                 {
                     ChartboostAndroid.showInterstitial(location);
                     return;
                 }
            else if (AdMobShowWeight != 0)
                {
                    AdMobAndroid.displayInterstital();
                    return;
                }
        }
        else if (ChartboostAndroid.hasCachedInterstitial(location) && IsFacebookReady(location))
        {
            pickedWeight = UnityEngine.Random.Range(0, (CBShowWeight + FBShowWeight));
            // With CBShowWeight 0 no pick is below it, so Facebook is chosen whenever its weight
            // is not 0.
            if (pickedWeight < CBShowWeight)
            {
                ChartboostAndroid.showInterstitial(location);
                return;
            }
            else if (FBShowWeight != 0)
            {
                ShowFacebookAd(location);
                return;
            }
        }
        else if (AdMobAndroid.isInterstitalReady() && IsFacebookReady(location))
        {
            pickedWeight = UnityEngine.Random.Range(0, (AdMobShowWeight + FBShowWeight));
            // With AdMobShowWeight 0 no pick is below it, so Facebook is chosen whenever its
            // weight is not 0.
            if (pickedWeight < AdMobShowWeight)
            {
                AdMobAndroid.displayInterstital();
                return;
            }
            else if (FBShowWeight != 0)
            {
                ShowFacebookAd(location);
                return;
            }
        }
        else
        {
            // Here at most one network is ready; it shows only if its weight is not 0, and the
            // weights play no other part.
            if (AdMobAndroid.isInterstitalReady() && AdMobShowWeight != 0)
            {
                AdMobAndroid.displayInterstital();
                return;
            }
            else if (ChartboostAndroid.hasCachedInterstitial(location) && CBShowWeight != 0)
            {
                ChartboostAndroid.showInterstitial(location);
                return;
            }
            else if (IsFacebookReady(location) && FBShowWeight != 0)
            {
                ShowFacebookAd(location);
                return;
            }
        }

        // Only missing ads are requested, so calling this while some ads are loaded does not
        // reload them.
        cacheInterstitial();
    }

    void cacheInterstitial()
    {
        if (!AdMobAndroid.isInterstitalReady()) AdMobAndroid.requestInterstital(AdMobAppID);
        // Chartboost and Facebook are cached only for GameOver and BaseMenu, so other locations
        // never become ready on those networks; AdMob's single interstitial serves any location.
        if (!ChartboostAndroid.hasCachedInterstitial("GameOver")) ChartboostAndroid.cacheInterstitial("GameOver");
        if (!ChartboostAndroid.hasCachedInterstitial("BaseMenu")) ChartboostAndroid.cacheInterstitial("BaseMenu");

        if (!this.facebookPlugin.IsAdCached(FB_MAINMENU_ID)) facebookPlugin.LoadAd(FB_MAINMENU_ID);
        if (!this.facebookPlugin.IsAdCached(FB_RESULTMENU_ID)) facebookPlugin.LoadAd(FB_RESULTMENU_ID);
    }

    bool IsFacebookReady(string _location)
    {
        bool isFacebookReady = false;
        // Any other location reports not ready, which keeps Facebook out of the draw for it.
        switch (_location)
        {
            case "GameOver": isFacebookReady = facebookPlugin.IsAdCached(FB_MAINMENU_ID); break;            
            case "BaseMenu": isFacebookReady = facebookPlugin.IsAdCached(FB_RESULTMENU_ID); break;
        }

        return isFacebookReady;
    }
    
    void ShowFacebookAd(string _location)
    {
        // Only reached after IsFacebookReady returned true for the same location; an unknown
        // location shows nothing.
        switch (_location)
        {
            case "GameOver": facebookPlugin.ShowAd(FB_MAINMENU_ID); break;
            case "BaseMenu": facebookPlugin.ShowAd(FB_RESULTMENU_ID); break;   
        }        
    }

    // AdMob BaseMenu ad event & functions
    public virtual void dismissingScreenEvent()
    {
    }

    public virtual void failedToReceiveAdEvent(string error)
    {
    }

    public virtual void leavingApplicationEvent()
    {
    }

    public virtual void presentingScreenEvent()
    {
    }

    public virtual void receivedAdEvent()
    {
    }

    // Intersi ad event & functions
    public virtual void interstitialDismissingScreenEvent()
    {
    }

    /// <summary>
    /// No retry on failure; the next showInterstial call that shows nothing requests again through
    /// cacheInterstitial.
    /// </summary>
    public virtual void interstitialFailedToReceiveAdEvent(string error)
    {
    }

    public virtual void interstitialLeavingApplicationEvent()
    {
    }

    public virtual void interstitialPresentingScreenEvent()
    {
    }

    public virtual void interstitialReceivedAdEvent()
    {
    }

    //Chart boost ad event & functions
    public virtual void didCacheInterstitialEvent(string location)
    {
    }

    public virtual void didFailToLoadInterstitialEvent(string location, string error)
    {
    }

    /// <summary>
    /// Closing a Chartboost interstitial does not trigger a recache here.
    /// </summary>
    public virtual void didFinishInterstitialEvent(string location, string reason)
    {
    }
}
