/*
 * Plain records for bonus rewards, ship upgrade levels, cat loadouts and ship skills, holding
 * values with no behaviour of their own; the Serializable attribute lets Unity save their public
 * fields and show them in the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class UpdateBonusRecord
{
	public int id;

	public int fish;

	public int stamina;

	public int coins;

	public bool @checked;
}

[Serializable]
public class CatTeam
{
	public WeaponType[] weapons;
}

[Serializable]
public class LevelupShip
{
	public int levelHP;

	public int levelDamage;

	public int levelCapacity;

	public LevelupShip()
	{
	}

	/// <summary>
	/// Copies the three level fields into a new record, so later changes to either one do not
	/// affect the other; a null argument throws NullReferenceException.
	/// </summary>
	public LevelupShip(LevelupShip _ls)
	{
		levelHP = _ls.levelHP;
		levelDamage = _ls.levelDamage;
		levelCapacity = _ls.levelCapacity;
	}
}

[Serializable]
public class CatAndSubShip
{
	public WeaponType cat;

	public SubshipType subShip;
}

[Serializable]
public class ShipSkillData
{
	public int level;

	public ShipSkillType type;

	public exSprite graphics;

	public ItemState itemState;

	public GameObject skillObj;

	public int fish;

	public int coins;

	public int count;

	public GameObject preview;

	public ShipSkillData()
	{
		// A newly created skill starts Locked until other code changes its state.
		itemState = ItemState.Locked;
	}
}

[Serializable]
public class LevelBonus
{
	public int coins;

	public int fish;

	public int stamina;
}
