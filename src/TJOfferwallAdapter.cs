using UnityEngine;
using System.Collections.Generic;
using System;


[System.Serializable]
public class TJOfferwallAdapter : OfferwallAdapter
{
		/// <summary>
		/// Only written to, never shown in this class.
		/// </summary>
		private string tapPointsLabel = string.Empty;
		private bool   autoRefresh    = false;
		private bool   viewIsShowing  = false;
		private bool directPlayContent = false;
		private bool shouldTransition;
		private TapjoyEvent diectPlayEvent;
		private TapjoyEvent sampleEvent;
		private const string ENABLE_LOGGING_IOS  = "TJC_OPTION_ENABLE_LOGGING";
		private const string ENABLE_LOGGING_ANDROID  = "enable_logging";
		private int consumeReward = 0;
		
		// Use this for initialization
		public override void Start ()
		{	
			// The native Tapjoy calls below run through JNI, so this thread must be attached on
			// Android first.
			if (Application.platform == RuntimePlatform.Android)
				AndroidJNI.AttachCurrentThread();
			
			Dictionary<string,object> connectFlags = new Dictionary<string,object> ();
			
			if (Application.platform == RuntimePlatform.Android)
			{
				connectFlags.Add(ENABLE_LOGGING_ANDROID, false);
				TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_ANDROID_APP_ID", "YOUR_TAPJOY_ANDROID_SECRET_KEY", connectFlags);
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				connectFlags.Add(ENABLE_LOGGING_IOS, false);
				connectFlags.Add("TJC_OPTION_COLLECT_MAC_ADDRESS", "1");
				TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_IOS_APP_ID", "YOUR_TAPJOY_IOS_SECRET_KEY", connectFlags);
			}
			// query tap points
			TapjoyPlugin.GetTapPoints();
		}
		
		/// <summary>
		/// Handlers subscribe on enable and unsubscribe on disable in the same list, so they never
		/// double up.
		/// </summary>
		public override void OnEnable ()
		{
			// Tapjoy Connect, Tap Points callbacks
			TapjoyPlugin.connectCallSucceeded               += HandleTapjoyConnectSuccess;
			TapjoyPlugin.connectCallFailed                  += HandleTapjoyConnectFailed;
			TapjoyPlugin.getTapPointsSucceeded              += HandleGetTapPointsSucceeded;
			TapjoyPlugin.getTapPointsFailed                 += HandleGetTapPointsFailed;
			TapjoyPlugin.spendTapPointsSucceeded            += HandleSpendTapPointsSucceeded;
			TapjoyPlugin.spendTapPointsFailed               += HandleSpendTapPointsFailed;
			TapjoyPlugin.awardTapPointsSucceeded            += HandleAwardTapPointsSucceeded;
			TapjoyPlugin.awardTapPointsFailed               += HandleAwardTapPointsFailed;
			TapjoyPlugin.tapPointsEarned                    += HandleTapPointsEarned;

			// OffersWebView opened/closed
			TapjoyPlugin.viewOpened                         += HandleViewOpened;
			TapjoyPlugin.viewClosed                         += HandleViewClosed;
				
			TapjoyPlugin.showOffersFailed					+= HandleShowOffersFailed;
		}
		
		public override void OnDisable ()
		{
			// Tapjoy Connect, Tap Points callbacks
			TapjoyPlugin.connectCallSucceeded               -= HandleTapjoyConnectSuccess;
			TapjoyPlugin.connectCallFailed                  -= HandleTapjoyConnectFailed;
			TapjoyPlugin.getTapPointsSucceeded              -= HandleGetTapPointsSucceeded;
			TapjoyPlugin.getTapPointsFailed                 -= HandleGetTapPointsFailed;
			TapjoyPlugin.spendTapPointsSucceeded            -= HandleSpendTapPointsSucceeded;
			TapjoyPlugin.spendTapPointsFailed               -= HandleSpendTapPointsFailed;
			TapjoyPlugin.awardTapPointsSucceeded            -= HandleAwardTapPointsSucceeded;
			TapjoyPlugin.awardTapPointsFailed               -= HandleAwardTapPointsFailed;
			TapjoyPlugin.tapPointsEarned                    -= HandleTapPointsEarned;

			// OffersWebView opened/closed
			TapjoyPlugin.viewOpened                         -= HandleViewOpened;
			TapjoyPlugin.viewClosed                         -= HandleViewClosed;

			TapjoyPlugin.showOffersFailed					-= HandleShowOffersFailed;
		}
		
		public override void OnApplicationPause (bool pause)
		{
			// Points are queried on every pause change, including the return from the offer wall.
			TapjoyPlugin.GetTapPoints();
			// While shouldTransition is set, pause and resume are not forwarded to Tapjoy;
			// ShowOfferwall sets it and the resume from the offer wall clears it.
			if (!shouldTransition)
			{
				if (pause)
					TapjoyPlugin.AppPause();
				else
					TapjoyPlugin.AppResume();
			}
			else if (!pause)
				shouldTransition = false;
		}
		
		// Update is called once per frame
		public override void Update ()
		{	
		}
		
		public override void ShowOfferwall ()
		{
			base.ShowOfferwall();
			// Without a network the wall is not opened and no points query is made.
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				TapjoyPlugin.GetTapPoints();
				shouldTransition = true;
				TapjoyPlugin.ShowOffers();
			}
		}
		public override void CheckPoint ()
		{
			TapjoyPlugin.GetTapPoints();
		}
		
		
		// Called when Tapjoy connects successfully.
		public virtual void HandleTapjoyConnectSuccess ()
		{
		}
		
		// Called when Tapjoy fails to connect.
		public virtual void HandleTapjoyConnectFailed ()
		{
		}
		
		// called when querying tap points succeeds
		private void HandleGetTapPointsSucceeded (int points)
		{
			tapPointsLabel = "Total TapPoints: " + TapjoyPlugin.QueryTapPoints();
			
			// Any positive balance is spent at once so it becomes in-game currency; the amount is
			// kept because the spend callback is handled separately.
			if(points > 0)
			{
				consumeReward = points;
				TapjoyPlugin.SpendTapPoints(points);	
			}
		}
		
		// called when querying tap points fails
		public virtual void HandleGetTapPointsFailed ()
		{
		}
		
		// called when spending tap points succeeds
		public virtual void HandleSpendTapPointsSucceeded (int points)
		{
			
			
			tapPointsLabel = "Total TapPoints: " + TapjoyPlugin.QueryTapPoints();
			
			if (getRewardSucceeded != null)
			{
				// Passes the stored amount, not the spend result, then resets it so a repeat
				// callback gives zero.
				getRewardSucceeded(consumeReward);
				consumeReward = 0;
			}
			
			// Queries again so points earned meanwhile are also spent.
			TapjoyPlugin.GetTapPoints();
		}
		
		// called when spending tap points fails
		public virtual void HandleSpendTapPointsFailed ()
		{
		}
		
		// called when awarding tap points succeeds
		public virtual void HandleAwardTapPointsSucceeded ()
		{
			tapPointsLabel = "Total TapPoints: " + TapjoyPlugin.QueryTapPoints();
		}
		
		// called when awwarding tap points fails
		public virtual void HandleAwardTapPointsFailed ()
		{
		}
		
		// called when Tapjoy reports virtual currency earned (via currency offers) 
		// refresh tap current total points and show a platform-dependent notification (only used in managed currency mode)
		public virtual void HandleTapPointsEarned (int points)
		{
			tapPointsLabel = "Currency Earned: " + points;
			TapjoyPlugin.ShowDefaultEarnedCurrencyAlert();
		}
		
		// called when the offer wall is displayed
		public virtual void HandleViewOpened (TapjoyViewType viewType)
		{
			viewIsShowing = true;
			TapjoyPlugin.GetTapPoints(); // call after the OffersWebView opens to refresh the tap points
		}
		
		// called when the offer wall is closed
		public virtual void HandleViewClosed (TapjoyViewType viewType)
		{
			viewIsShowing = false;
			TapjoyPlugin.GetTapPoints(); // call after the OffersWebView closes to refresh the tap points
			if (viewClosed != null)
				viewClosed();
		}
		
		
		
		// called when showing offers fails
		public virtual void HandleShowOffersFailed ()
		{
		}
}
