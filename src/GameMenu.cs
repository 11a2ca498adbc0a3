using UnityEngine;

/// <summary>
/// A menu screen, shown and hidden with its GameObject.
/// </summary>
public class GameMenu : MonoBehaviour {

	public virtual void ShowMenu ()
	{
		gameObject.SetActive(true);
	}

	public virtual void HideMenu ()
	{
		gameObject.SetActive(false);
	}
}
