/*
 * Sends offer wall requests to one adapter, picked at random by weight, and turns adapter
 * callbacks into fish rewards. OnEnable points each adapter's closed and reward delegates at this
 * manager, and OnDisable clears them. Closing a wall or pausing and resuming the app restarts
 * CheckPoint, which asks every adapter for pending points a few times at a set interval. A
 * positive reward adds fish, shows a message, saves and stops that polling.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SponsorPay;


[System.Serializable]
public class OfferwallManager : MonoBehaviour
{
	static OfferwallManager instance;
	
	public OfferwallAdapter[] adapters;
	public SPOfferwallAdapter SPAdapter;
	public TJOfferwallAdapter TJAdapter;
	public POPOfferwallAdapter POPAdapter;
	public int CHECK_POINTS_RETRY_TIMES = 3;
	public float CHECK_POINTS_RETRY_INTERVAL = 10;
	
	public static OfferwallManager Instance()
	{	
		if (instance == null)
			instance = FindObjectOfType(typeof(OfferwallManager)) as OfferwallManager;
		
		return instance;	
	}
	
	public virtual void Start ()
	{
		TJAdapter.SetWeight(1, 1, 1);
		SPAdapter.SetWeight(1, 1, 1);
		POPAdapter.SetWeight(0, 0, 0);
	}
	
	public virtual void Update ()
	{
		
	}
	
	public virtual void OnEnable()
	{
		if (adapters == null)
			return;
		for (int i = 0; i < adapters.Length; i++)
		{
			adapters[i].viewClosed = ViewClosed;
			adapters[i].getRewardSucceeded = RewardGot;
		}
	}
	
	public virtual void OnDisable()
	{
		if (adapters == null)
			return;
		for (int i = 0; i < adapters.Length; i++)
		{
			adapters[i].viewClosed = null;
			adapters[i].getRewardSucceeded = null;
		}
	}
	
	public virtual void OnApplicationPause (bool pause)
	{
		// Stopping by name before starting keeps a single polling run instead of overlapping ones.
		StopCoroutine("CheckPoint");
		StartCoroutine("CheckPoint");
	}
	
	public virtual void ShowOfferwall ()
	{	
		if (adapters == null)
			return;
		
		int sum = 0;

		for (int i = 0; i < adapters.Length; i++)
			sum += adapters[i].GetWeight();
		
		// When every weight is zero, or the total is negative, no wall is shown.
		if (sum <= 0)
			return;
		
		// With weights 1, 1, 0 the sum is 2. Rand 0 picks the first adapter and rand 1 the second.
		// A zero-weight adapter never wins, because the running total does not grow past rand at
		// it.
		int rand = UnityEngine.Random.Range(0, sum);
		int all = 0;
		for (int i = 0; i < adapters.Length; i++)
		{
			all += adapters[i].GetWeight();
			if (rand < all)
			{
				adapters[i].ShowOfferwall();
				break;
			}
		}
	}
	
	public virtual void SetWeight (OfferwallSource _source, Hashtable _hash)
	{
		switch (_source)
		{
		case OfferwallSource.TapJoy:
			TJAdapter.SetWeight(_hash);
			break;
		case OfferwallSource.SponsorPay:
			SPAdapter.SetWeight(_hash);
			break;
		case OfferwallSource.POPcorn:
			POPAdapter.SetWeight(_hash);
			break;
		default:
			break;
		}
	}
	
	IEnumerator CheckPoint()
	{
		for (int i = 0; i < CHECK_POINTS_RETRY_TIMES; i++)
		{
			for (int j = 0; j < adapters.Length; j++)
				adapters[j].CheckPoint();
			yield return new WaitForSeconds(CHECK_POINTS_RETRY_INTERVAL);
		}
	}
	
	void ViewClosed()
	{
		
		MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"), Language.Get("FreeWaitTip", "Tip"));
		StopCoroutine("CheckPoint");
		StartCoroutine("CheckPoint");
	}
	
	void RewardGot(int reward)
	{
		if (reward > 0)
		{
			Database.Instance().AddFish(reward);
			string tips = Language.Get("GetFishTip", "Tip");
			MessageManager.Instance().AddMessage(Language.Get("Message", "Menu"), string.Format(tips, reward));
			Database.Instance().Save();
		}
		// Polling stops on any reward callback, even when the reward is zero.
		StopCoroutine("CheckPoint");
	}
}
