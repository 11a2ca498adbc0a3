/// <summary>
/// One row of the enemy config table: base values at level 0 and their growth per level
/// (value = base * (1 + grow * level)).
/// </summary>
[System.Serializable]
public class EnemyConfigData
{
	public EnemyType type;
	public float baseHP;
	public float baseHitHurt;
	public float baseSpeed;
	public float baseDamage;
	public float growHP;
	public float growHitHurt;
	public float growSpeed;
	public float growDamage;
	public int coins;
	public int score;

	public EnemyConfigData(EnemyType _type, float _baseHP, float _baseHitHurt, float _baseSpeed, float _baseDamage,
		float _growHP, float _growHitHurt, float _growSpeed, float _growDamage, int _coins, int _score)
	{
		type = _type;
		baseHP = _baseHP;
		baseHitHurt = _baseHitHurt;
		baseSpeed = _baseSpeed;
		baseDamage = _baseDamage;
		growHP = _growHP;
		growHitHurt = _growHitHurt;
		growSpeed = _growSpeed;
		growDamage = _growDamage;
		coins = _coins;
		score = _score;
	}
}
