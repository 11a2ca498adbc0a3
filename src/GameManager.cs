using UnityEngine;

public class GameManager : MonoBehaviour {

	static GameManager instance;

	public static GameManager Instance ()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(GameManager)) as GameManager;
		return instance;
	}

	public bool isPlaying;

	/// <summary>
	/// Starts a run with the player's current ship.
	/// </summary>
	public virtual void GameStart ()
	{
		isPlaying = true;
	}
}
