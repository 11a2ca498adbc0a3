/*
 * Keeps a count of watched videos in a cached scene singleton; ResetLimit only sets that count
 * back to zero.
 */
using UnityEngine;

public class WatchVideoManager : MonoBehaviour {

	static WatchVideoManager instance;

	public static WatchVideoManager Instance ()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(WatchVideoManager)) as WatchVideoManager;
		return instance;
	}

	// Videos watched against the limit.
	public int watchedCount;

	public virtual void ResetLimit ()
	{
		watchedCount = 0;
	}
}
