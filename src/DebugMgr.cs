using UnityEngine;

[System.Serializable]
public class DebugMgr : MonoBehaviour
{
	// Set by the DebugMgr in the scene; not looked up, so IsOn throws when there is none.
	static DebugMgr instance;
	
	public bool isOn;
	
	public static bool IsOn
	{
		get { return instance.isOn; }
	}
	
	public virtual void Awake()
	{
		instance = this;
	}
	
	public static void Log(string message)
	{
		if (IsOn)
			Debug.Log(message);
	}
}
