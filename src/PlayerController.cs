using UnityEngine;

/// <summary>
/// The player's hit target: Hurt takes armor first while it is on, else ship HP; at 0 HP the
/// player's entity dies.
/// </summary>
[System.Serializable]
public class PlayerController : MonoBehaviour
{
	static PlayerController instance;
	public static PlayerController Instance()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(PlayerController)) as PlayerController;
		return instance;
	}

	public Ship ship;
	public Entity ent;
	public Transform myTransform;
	// Multiplies the damage of the player's weapons.
	public float damageFactor = 1;

	public virtual void Awake()
	{
		myTransform = transform;
		ent = GetComponent(typeof(Entity)) as Entity;
	}

	public virtual void Hurt(float damage, HurtType type)
	{
		// Armor is not clamped, so damage beyond what is left of it is lost.
		if (ship.armor.isOn())
		{
			ship.armor.Hurt(damage);
			return;
		}
		ship.HP -= damage;
		if (ship.HP <= 0)
		{
			ship.HP = 0;
			ent.alive = false;
		}
	}
}
