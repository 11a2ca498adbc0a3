// Stand-in for the SponsorPay (Fyber) Unity plugin: SponsorPayPlugin, SponsorPayPluginMonoBehaviour, the
// currency response/error classes and the handler delegates. No server: the plugin keeps its credentials,
// reports only coins a test credits, and its offer wall closes at once (no user), raising the result event.
#pragma warning disable 67   // events the stand-in never raises (no network failures)
using System.Collections.Generic;
using UnityEngine;

namespace SponsorPay
{
	public delegate void NativeExceptionHandler(string message);
	public delegate void OfferWallResultHandler(string message);
	public delegate void SuccessfulCurrencyResponseReceivedHandler(SuccessfulCurrencyResponse response);
	public delegate void ErrorHandler(RequestError error);

	public class SuccessfulCurrencyResponse
	{
		public double DeltaOfCoins { get; set; }
	}

	public class RequestError
	{
		public string Type { get; set; }
		public string Message { get; set; }
	}

	// Puts the plugin in the scene: on Awake it creates PluginInstance, as the real one does.
	public class SponsorPayPluginMonoBehaviour : MonoBehaviour
	{
		public static SponsorPayPlugin PluginInstance;

		void Awake()
		{
			PluginInstance = new SponsorPayPlugin();
			DontDestroyOnLoad(gameObject);
		}
	}

	public class SponsorPayPlugin
	{
		static SponsorPayPlugin() { EngineHost.resetting += Reset; }

		public event NativeExceptionHandler OnNativeExceptionReceived;
		public event OfferWallResultHandler OnOfferWallResultReceived;
		public event SuccessfulCurrencyResponseReceivedHandler OnSuccessfulCurrencyRequestReceived;
		public event ErrorHandler OnDeltaOfCoinsRequestFailed;

		// coins the server holds for the user, not yet fetched (test's part: CreditCoins)
		static int unfetchedCoins;

		// what Start and EnableLogging set; test's part to read
		public string appId, userId, securityToken;
		public bool loggingEnabled;
		public List<string> offerWallsLaunched = new List<string>();

		public void Start(string appId, string userId, string securityToken)
		{
			this.appId = appId;
			this.userId = userId;
			this.securityToken = securityToken;
		}

		public void EnableLogging(bool shouldEnableLogging)
		{
			loggingEnabled = shouldEnableLogging;
		}

		// test's part: an exception of the native side, raised as the SDK raises it
		public void RaiseNativeException(string message)
		{
			if (OnNativeExceptionReceived != null) OnNativeExceptionReceived(message);
		}

		public void LaunchOfferWall(string currencyName)
		{
			if (appId == null)
			{
				if (OnOfferWallResultReceived != null) OnOfferWallResultReceived("ERROR");
				return;
			}
			offerWallsLaunched.Add(currencyName);
			if (OnOfferWallResultReceived != null) OnOfferWallResultReceived("CLOSE_FINISHED");
		}

		// the delta of coins since the last request
		public void RequestNewCoins()
		{
			if (appId == null)
			{
				if (OnDeltaOfCoinsRequestFailed != null)
					OnDeltaOfCoinsRequestFailed(new RequestError { Type = "ERROR_OTHER", Message = "SDK not started" });
				return;
			}
			SuccessfulCurrencyResponse response = new SuccessfulCurrencyResponse();
			response.DeltaOfCoins = unfetchedCoins;
			unfetchedCoins = 0;
			if (OnSuccessfulCurrencyRequestReceived != null) OnSuccessfulCurrencyRequestReceived(response);
		}

		// test's part: the user completed offers worth this many coins
		public static void CreditCoins(int coins)
		{
			unfetchedCoins += coins;
		}

		// forgotten on EngineHost.Reset (a plugin exists only once a SponsorPayPluginMonoBehaviour woke)
		static void Reset()
		{
			unfetchedCoins = 0;
			SponsorPayPluginMonoBehaviour.PluginInstance = null;
		}
	}
}
