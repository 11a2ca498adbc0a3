using UnityEngine;

/// <summary>
/// A cat on the player's ship. Its weapon hangs its handlers on the four hooks; the cat calls
/// levelUpFunc when it takes its level from its entry in WeaponManager.weapons (at Start and when
/// that weapon levels up), setTargetFunc when it is given a target, and powerUpFunc/powerDownFunc
/// when it is powered up or down. A preview cat keeps the level its weapon sets.
/// </summary>
[System.Serializable]
public class CatController : MonoBehaviour
{
	public int level;
	public bool isCatPreview;
	public Entity target;
	// Index of this cat's weapon in WeaponManager.weapons.
	public int weaponIndex;

	public System.Action levelUpFunc;
	public System.Action setTargetFunc;
	public System.Action powerUpFunc;
	public System.Action powerDownFunc;

	public virtual void Start()
	{
		if (!isCatPreview)
			SetLevelFromWeapon();
	}

	public virtual void Update()
	{
		if (isCatPreview) return;
		if (WeaponManager.Instance().weapons[weaponIndex].GetLevel() != level)
			SetLevelFromWeapon();
	}

	public virtual void SetLevelFromWeapon()
	{
		level = WeaponManager.Instance().weapons[weaponIndex].GetLevel();
		if (levelUpFunc != null)
			levelUpFunc();
	}

	public virtual void SetTarget(Entity _target)
	{
		target = _target;
		if (setTargetFunc != null)
			setTargetFunc();
	}

	public virtual void PowerUp()
	{
		if (powerUpFunc != null)
			powerUpFunc();
	}

	public virtual void PowerDown()
	{
		if (powerDownFunc != null)
			powerDownFunc();
	}
}
