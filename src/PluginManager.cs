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
		return SystemInfo.deviceUniqueIdentifier.ToString();		
	}
	
	public virtual float iOSVersion()
	{
		
		// Stays -1 only if parsing is never attempted; a failed TryParse sets it to 0.
		float result = -1;
		// Only the first character is parsed, so "iPhone OS 10.3" gives 1, not 10.
		string versionString = SystemInfo.operatingSystem.Replace("iPhone OS ", string.Empty);
		
		float.TryParse(versionString.Substring(0, 1), out result);
		
		return result;
	}
}
