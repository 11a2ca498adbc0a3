using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MessageManager : MonoBehaviour
{
	static MessageManager instance;
	
	// Messages shown to the player, oldest first; titles[i] goes with texts[i].
	public List<string> titles;
	public List<string> texts;
	
	public static MessageManager Instance()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(MessageManager)) as MessageManager;
		
		return instance;
	}
	
	public virtual void AddMessage(string title, string text)
	{
		titles.Add(title);
		texts.Add(text);
	}
}
