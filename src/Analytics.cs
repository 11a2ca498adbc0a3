using System;

namespace Stats
{
	public class Analytics
	{
		// Raised with a location ("GameOver", "BaseMenu") when an interstitial should be shown.
		public static Action<string> AdMobShowInterstialEvent;
	}
}
