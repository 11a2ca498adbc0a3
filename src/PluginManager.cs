using UnityEngine;
using System;

[System.Serializable]
public class PluginManager : MonoBehaviour
{
	/// <summary>
	/// The instance.
	/// </summary>
	static PluginManager instance;
	
	public static PluginManager Instance ()
	{	
		if (instance == null)
			instance = FindObjectOfType(typeof(PluginManager)) as PluginManager;
		
		return instance;	
	}
	
	public virtual void Start ()
	{
	
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	
	}
	
	public virtual string GetDeviceId()
	{
		return SystemInfo.deviceUniqueIdentifier;		
	}
	
	public virtual float iOSVersion()
	{
		
		// Stays -1 only if parsing is never attempted; a failed TryParse sets it to 0.
		float result = -1;
		// The major version is the part before the first dot, so "iPhone OS 10.3" gives 10.
		string versionString = SystemInfo.operatingSystem.Replace("iPhone OS ", string.Empty);
		
		float.TryParse(versionString.Split('.')[0], out result);
		
		return result;
	}
}
