/// <summary>
/// One cat's weapon in WeaponManager.weapons: its level (0 to WeaponManager.MAX_LEVEL) and whether
/// it is bought. type is the kind whose DPS GetCatDps(type) reads at this level.
/// </summary>
[System.Serializable]
public class WeaponData
{
	public WeaponType type;
	public int level;
	public ItemState itemState;

	public virtual int GetLevel()
	{
		return level;
	}

	public virtual void SetLevel(int _level)
	{
		level = _level;
	}

	public virtual void Levelup()
	{
		if (level < WeaponManager.MAX_LEVEL)
			level++;
	}
}
