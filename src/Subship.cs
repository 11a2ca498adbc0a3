using UnityEngine;

/// <summary>
/// Base of the subships (WeaponSubship). Rest, Ready and Fire follow its weapon's state;
/// SetWeaponLock locks or unlocks its weapon.
/// </summary>
[System.Serializable]
public class Subship : MonoBehaviour
{
	public SubshipType type;
	public bool weaponLocked;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void SetWeaponLock(bool _lock)
	{
		if (_lock)
			LockWeapon();
		else
			UnlockWeapon();
	}

	protected virtual void LockWeapon()
	{
		weaponLocked = true;
	}

	protected virtual void UnlockWeapon()
	{
		weaponLocked = false;
	}

	public virtual void Rest()
	{
	}

	public virtual void Ready()
	{
	}

	public virtual void Fire()
	{
	}
}
