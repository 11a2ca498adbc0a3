using UnityEngine;

public class TutorialManager : MonoBehaviour {

	static TutorialManager instance;

	public static TutorialManager Instance ()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
		return instance;
	}

	public bool inGameplayTutorial;

	/// <summary>
	/// Starts the gameplay tutorial while its flag, the first, is still 1.
	/// </summary>
	public virtual void CheckTutorialGameplay ()
	{
		if (Database.Instance().tutorials[0] == 1)
			inGameplayTutorial = true;
	}
}
