/// <summary>
/// The enemy config table, one row per enemy type.
/// </summary>
[System.Serializable]
public class EnemyConfig
{
	public EnemyConfigData[] config;
}
