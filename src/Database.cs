/*
 * Keeps the player's counters, tutorial flags, ship table and item table in one scene object,
 * reached through a cached Instance lookup. Awake loads fish, experience, stamina, current ship
 * and tutorial flags from PlayerPrefs, and Save writes the same keys back. The Add methods change
 * memory only, so their changes are lost unless Save runs afterwards.
 */
using UnityEngine;

[System.Serializable]
public class Database : MonoBehaviour
{
	static Database instance;
	
	public PlayerData player;
	// One flag a tutorial: 1 while it is still to be shown, 0 once done or skipped.
	public int[] tutorials = new int[] { 1, 1, 1 };
	public ShipData[] ships;
	public ItemInfo[] itemInfos;
	
	public static Database Instance()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(Database)) as Database;
		
		return instance;
	}
	
	// Reads back what the last Save wrote.
	public virtual void Awake()
	{
		// No fish key means nothing was ever saved, so the inspector values are kept.
		if (!PlayerPrefs.HasKey("fish"))
			return;
		player.fish = PlayerPrefs.GetInt("fish");
		player.levelExp = PlayerPrefs.GetInt("levelExp");
		player.stamina = PlayerPrefs.GetInt("stamina");
		player.curShip = PlayerPrefs.GetInt("curShip");
		// The flags are stored comma-joined, so "1,0,1" gives {1,0,1}. A missing or empty string
		// gives an empty array, and a value that is not a number makes int.Parse throw.
		string[] flags = PlayerPrefs.GetString("tutorials").Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
		tutorials = new int[flags.Length];
		for (int i = 0; i < flags.Length; i++)
			tutorials[i] = int.Parse(flags[i]);
	}
	
	public virtual void AddFish(int amount)
	{
		player.fish += amount;
	}
	
	public virtual void AddLevelExp(int amount)
	{
		player.levelExp += amount;
	}
	
	public virtual void AddStamina(int amount)
	{
		player.stamina += amount;
	}
	
	public virtual void Save()
	{
		PlayerPrefs.SetInt("fish", player.fish);
		PlayerPrefs.SetInt("levelExp", player.levelExp);
		PlayerPrefs.SetInt("stamina", player.stamina);
		PlayerPrefs.SetInt("curShip", player.curShip);
		PlayerPrefs.SetString("tutorials", string.Join(",", tutorials));
		PlayerPrefs.Save();
	}
}
