using UnityEngine;

/// <summary>
/// Anything that can be hit or targeted. Moves by velocity (units per second) each frame unless
/// velocityOff.
/// </summary>
[System.Serializable]
public class Entity : MonoBehaviour
{
	public bool alive = true;
	public Vector3 velocity;
	public bool velocityOff;
	public Transform myTransform;

	public virtual void Awake()
	{
		myTransform = transform;
	}

	public virtual void Update()
	{
		if (!velocityOff)
			myTransform.localPosition = myTransform.localPosition + velocity * TimerController.deltaTime;
	}

	/// <summary>
	/// Alive, and for an enemy no longer off screen (Enemy.CheckDistance asks the EnemyManager).
	/// </summary>
	public virtual bool CanTarget()
	{
		if (!alive) return false;
		Enemy enemy = GetComponent(typeof(Enemy)) as Enemy;
		if (enemy != null && enemy.CheckDistance()) return false;
		return true;
	}
}
