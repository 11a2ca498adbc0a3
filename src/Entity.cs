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

	/// <summary>
	/// A shot's hit: flag Player hurts the target's Enemy, flag Enemy the target's PlayerController.
	/// False when the target has none.
	/// </summary>
	public static bool HurtTarget(GameObject target, WeaponFlag flag, float damage, HurtType type, WeaponType weapon)
	{
		if (flag == WeaponFlag.Player)
		{
			Enemy enemy = target.GetComponent(typeof(Enemy)) as Enemy;
			if (enemy == null) return false;
			enemy.Hurt(damage, type, weapon);
		} else {
			PlayerController player = target.GetComponent(typeof(PlayerController)) as PlayerController;
			if (player == null) return false;
			player.Hurt(damage, type);
		}
		return true;
	}
}
