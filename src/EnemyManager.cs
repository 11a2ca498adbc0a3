using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns enemies and measures distances from its own position, the centre of the play area;
/// enemies come in from the right (+x) and are its children.
/// </summary>
[System.Serializable]
public class EnemyManager : MonoBehaviour
{
	static EnemyManager instance;
	public static EnemyManager Instance()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(EnemyManager)) as EnemyManager;
		return instance;
	}

	public float difficulty;
	// Distance from the centre to the right edge of the screen.
	public float screenHalfWidth = 1024;
	// The story levels and their missions (data in StoryLevels).
	public StoryLevel[] storyLevels = StoryLevels.Create();

	/// <summary>
	/// True while t is farther than distance ahead (to the right) of the manager.
	/// </summary>
	public virtual bool CheckDistance(Transform t, float distance)
	{
		return t.position.x - transform.position.x > distance;
	}

	/// <summary>
	/// True while t, less distance (e.g. its half width), is still beyond the right screen edge.
	/// </summary>
	public virtual bool CheckCenterDistance(Transform t, float distance)
	{
		return t.position.x - distance - transform.position.x > screenHalfWidth;
	}

	/// <summary>
	/// Instantiates the prefab at Resources "Enemy/&lt;type&gt;" at position under the manager, adds
	/// the named path and levels it to difficulty + level. With a delay it stays inactive until then.
	/// </summary>
	public virtual GameObject GenerateEnemy(EnemyType type, Vector3 position, EnemyPath path, float level, float delay)
	{
		GameObject prefab = Resources.Load("Enemy/" + type.ToString(), typeof(GameObject)) as GameObject;
		GameObject obj = (GameObject)Instantiate(prefab, position, Quaternion.identity);
		obj.transform.parent = transform;

		switch (path)
		{
			case EnemyPath.Straight:
				obj.AddComponent<StraightPath>();
				break;
			case EnemyPath.FleetPath:
				obj.AddComponent<FleetPath>();
				break;
		}

		Enemy enemy = obj.GetComponent(typeof(Enemy)) as Enemy;
		enemy.LevelUp(difficulty + level);

		if (delay > 0)
		{
			obj.SetActive(false);
			StartCoroutine(Activate(obj, delay));
		}
		return obj;
	}

	IEnumerator Activate(GameObject obj, float delay)
	{
		yield return new WaitForSeconds(delay);
		if (obj != null)
			obj.SetActive(true);
	}

	public virtual StoryLevel GetStoryLevel(int level)
	{
		return storyLevels[level];
	}
}
