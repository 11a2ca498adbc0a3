/// <summary>
/// The four counters that Database loads from and saves to PlayerPrefs.
/// </summary>
[System.Serializable]
public class PlayerData
{
	public int fish;
	public int levelExp;
	public int stamina;
	public int curShip;
}
