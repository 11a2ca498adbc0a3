/// <summary>
/// Holds the game's config tables; the enemy table ships here.
/// </summary>
public class ConfigHelper
{
	static ConfigHelper instance;
	public static ConfigHelper Instance()
	{
		if (instance == null)
			instance = new ConfigHelper();
		return instance;
	}

	public EnemyConfig enemyConfig;

	public ConfigHelper()
	{
		enemyConfig = new EnemyConfig();
		// HP, hitHurt (body damage), speed (units/s) and weapon damage at level 0, their growth per
		// level, then coins and score for a kill. Bombs give no coins (Boss05 zeroes them anyway).
		enemyConfig.config = new EnemyConfigData[] {
			//                  type                       baseHP  hitHurt speed damage growHP growHit growSpd growDmg coins score
			new EnemyConfigData(EnemyType.EnemySnowman,     100,   20,     120,  10,    0.3f,  0.2f,   0.05f,  0.1f,   5,    100),
			new EnemyConfigData(EnemyType.EnemyMissile2,     60,   30,     150,  15,    0.3f,  0.2f,   0.05f,  0.1f,   5,    150),
			new EnemyConfigData(EnemyType.EnemyBomb,         50,   40,     200,  20,    0.3f,  0.2f,   0.05f,  0.1f,   0,     50),
			new EnemyConfigData(EnemyType.EnemyInnerBomb,    80,   40,     200,  20,    0.2f,  0.2f,   0.05f,  0.1f,   0,     80),
			new EnemyConfigData(EnemyType.EnemyBoss03,     6000,   50,      60, 100,    0.5f,  0.2f,   0.05f,  0.1f, 300,  10000),
			new EnemyConfigData(EnemyType.EnemyBoss04,     5000,   50,      60,  80,    0.5f,  0.2f,   0.05f,  0.1f, 300,  10000),
			new EnemyConfigData(EnemyType.EnemyBoss05,     4000,   50,      60,  60,    0.5f,  0.2f,   0.05f,  0.1f, 300,  10000),
		};
	}
}
