using UnityEngine;

/// <summary>
/// The player's cat weapons, one entry a cat (the rich cat is weapons[14]), and their DPS from
/// CatDpsTable.
/// </summary>
[System.Serializable]
public class WeaponManager : MonoBehaviour
{
	static WeaponManager instance;
	public static WeaponManager Instance()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(WeaponManager)) as WeaponManager;
		return instance;
	}

	public const int MAX_LEVEL = 9;

	// The first six are the weapon kinds that read their DPS at the weapon's own level; the
	// others (None) get theirs from their cat's level.
	public WeaponData[] weapons = {
		new WeaponData { type = WeaponType.MachineGun },
		new WeaponData { type = WeaponType.MissleLauncher },
		new WeaponData { type = WeaponType.Funnel },
		new WeaponData { type = WeaponType.BeamGun },
		new WeaponData { type = WeaponType.LaserGun },
		new WeaponData { type = WeaponType.BarrageLauncher },
		new WeaponData { type = WeaponType.None },
		new WeaponData { type = WeaponType.None },
		new WeaponData { type = WeaponType.None },
		new WeaponData { type = WeaponType.None },
		new WeaponData { type = WeaponType.None },
		new WeaponData { type = WeaponType.None },
		new WeaponData { type = WeaponType.None },
		new WeaponData { type = WeaponType.None },
		new WeaponData { type = WeaponType.None },
		new WeaponData { type = WeaponType.None },
	};

	/// <summary>
	/// DPS of the kind at the level of the first weapon of that kind; 0 if there is none.
	/// </summary>
	public virtual float GetCatDps(WeaponType type)
	{
		for (int i = 0; i < weapons.Length; i++)
			if (weapons[i].type == type)
				return GetCatDps(type, weapons[i].GetLevel());
		return 0;
	}

	public virtual float GetCatDps(WeaponType type, int level)
	{
		return CatDpsTable.dps[type][level];
	}
}
