using UnityEngine;

/// <summary>
/// Counts what missions check. Instance() creates the manager when the scene has none.
/// </summary>
[System.Serializable]
public class MissionManager : MonoBehaviour
{
	static MissionManager instance;
	public static MissionManager Instance()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(MissionManager)) as MissionManager;
		if (instance == null)
			instance = new GameObject("MissionManager").AddComponent<MissionManager>();
		return instance;
	}

	// Enemies that reached the end of their path.
	public int enemyRun;

	public virtual void ReportEnemyRun()
	{
		enemyRun++;
	}
}
