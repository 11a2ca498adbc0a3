using SponsorPay;
using System;
using UnityEngine;

[System.Serializable]
public class SponsorPayPluginHandler : MonoBehaviour
{
	/// <summary>
	/// The sponsor pay plugin.
	/// </summary>
	public SponsorPayPlugin sponsorPayPlugin;
	
	public virtual void Awake()
	{
	
	}
	
	public virtual void Start()
	{		
		string appId = "YOUR_SPONSORPAY_APP_ID";
		string uId = PluginManager.Instance().GetDeviceId();
		string token = "YOUR_SPONSORPAY_SECURITY_TOKEN";
		
		sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
		
		if (sponsorPayPlugin == null)
			return;
		
		// Needs the device ID from PluginManager, so that object must exist in the scene when this
		// starts.
		sponsorPayPlugin.Start(appId, uId, token);
		
		
		// Logging is turned on for the SDK on every build.
		sponsorPayPlugin.EnableLogging(true);
		
		// Handler is added after Start, so exceptions raised during Start are not caught here.
		sponsorPayPlugin.OnNativeExceptionReceived += new NativeExceptionHandler(OnNativeExceptionReceivedFromSDK);
	}
		
	// Update is called once per frame
	public virtual void Update()
	{	
		
	}
	
	/// <summary>
	/// Receives native exceptions from the SDK.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	public virtual void OnNativeExceptionReceivedFromSDK (string message)
	{
	}
}
