// Stand-in for the Facebook Audience Network Unity plugin component (interstitial placements).
// No ad network: a loaded placement is cached at once; showing a cached ad records it and uses it up.
using System.Collections.Generic;
using UnityEngine;

public class AudienceNetworkPlugin : MonoBehaviour
{
	public List<string> testDevices = new List<string>();
	List<string> cached = new List<string>();
	// test's part: placements shown, in order
	public List<string> shownAds = new List<string>();

	public void AddTestDevice(string deviceId)
	{
		testDevices.Add(deviceId);
	}

	public void LoadAd(string placementId)
	{
		if (!cached.Contains(placementId))
			cached.Add(placementId);
	}

	public bool IsAdCached(string placementId)
	{
		return cached.Contains(placementId);
	}

	public void ShowAd(string placementId)
	{
		if (cached.Remove(placementId))
			shownAds.Add(placementId);
	}
}
