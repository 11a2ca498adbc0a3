using UnityEngine;
using System;
using SponsorPay;


[System.Serializable]
public class SPOfferwallAdapter : OfferwallAdapter
{
	public SponsorPayPlugin sponsorPayPlugin;
	
	// Use this for initialization
	public override void Start ()
	{
		// The plugin may be absent; every later call checks for null so the adapter then does
		// nothing.
		sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;

		if (sponsorPayPlugin == null)
			return;
		
		sponsorPayPlugin.OnOfferWallResultReceived += new OfferWallResultHandler(OnOFWResultReceived);
		sponsorPayPlugin.OnSuccessfulCurrencyRequestReceived += new SuccessfulCurrencyResponseReceivedHandler(OnSuccessfulCurrencyRequestReceived);
		sponsorPayPlugin.OnDeltaOfCoinsRequestFailed += new ErrorHandler(OnSPDeltaOfCoinsRequestFailed);
		// Asks for coins earned since the last request, so rewards from earlier sessions are
		// picked up at start.
		sponsorPayPlugin.RequestNewCoins();
	}
	
	// Update is called once per frame
	public override void Update ()
	{
	}
	
	public override void ShowOfferwall()
	{
		if (sponsorPayPlugin == null)
			return;
		
		sponsorPayPlugin.LaunchOfferWall(string.Empty);
		
	}
	
	public override void CheckPoint()
	{
		if (sponsorPayPlugin == null)
			return;
		
		sponsorPayPlugin.RequestNewCoins();
	}
	
	
	
	public virtual void OnOFWResultReceived(string message)
	{
		if (sponsorPayPlugin == null)
			return;
		
		// Coins are requested again after the wall closes, since offers may complete while it is
		// open.
		sponsorPayPlugin.RequestNewCoins();
		if (viewClosed != null)
			viewClosed();
	}
	
	/// Passes the newly earned coins on when a delta of coins call succeeds.
	public virtual void OnSuccessfulCurrencyRequestReceived(SuccessfulCurrencyResponse response)
	{
		// Only a positive delta is reported; zero-coin replies fall through silently.
		if (getRewardSucceeded != null && response.DeltaOfCoins > 0)
			getRewardSucceeded((int)response.DeltaOfCoins);
	}
	
	/// Called when a delta of coins call fails.
	public virtual void OnSPDeltaOfCoinsRequestFailed(RequestError error)
	{
	}
}
