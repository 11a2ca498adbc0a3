/*
 * Gives scene code one cached place to reach the title, info and ready menus set in the inspector.
 */
using UnityEngine;

public class MenuSystem : MonoBehaviour {

	static MenuSystem instance;

	public static MenuSystem Instance ()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(MenuSystem)) as MenuSystem;
		return instance;
	}

	public GameMenu titleMenu;
	public GameMenu infoMenu;
	public GameMenu readyMenu;
}
