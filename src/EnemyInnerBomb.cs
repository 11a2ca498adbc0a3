/*
 * Scales an inner bomb's HP, hit hurt and speed from its config entry and tints its sprite by
 * level.
 */
using UnityEngine;

[System.Serializable]
public class EnemyInnerBomb : Enemy {
	public exSprite levelsprite;
	
	public override void LevelUp (float _level)
	{
		base.LevelUp (_level);
		
		ConfigHelper ch = ConfigHelper.Instance();
		EnemyConfigData config = null;
		for (var i = 0; i < ch.enemyConfig.config.Length; i ++) 
		{
			if (type == ch.enemyConfig.config[i].type)
			{
				config = ch.enemyConfig.config[i];
				break;
			}
		}
		
		// Without a matching config entry, stats and colour stay unchanged.
		if (config == null) return;
		
		float baseHP = config.baseHP;
		float baseHitHurt = config.baseHitHurt;
		float baseSpeed = config.baseSpeed;
		float baseDamage = config.baseDamage;
		float growHP = config.growHP;
		float growHitHurt = config.growHitHurt;
		float growSpeed = config.growSpeed;
		float growDamage = config.growDamage;

		coins = config.coins;
		score = config.score;

		// The colour follows the floor of the level: 2.7 gives 2, which is green, while 4 and
		// above or negative levels give cyan.
		int levelnum = (int)Mathf.Floor(_level);
		
		maxHP = baseHP * (1 + _level * growHP);
		hitHurt = baseHitHurt * (1 + _level * growHitHurt);
		originSpeed = baseSpeed * (1 + _level * growSpeed);
		
		if (levelnum == 0)
			levelsprite.color = Color.white;
		else if (levelnum == 1)
			levelsprite.color = Color.yellow;
		else if (levelnum == 2)
			levelsprite.color = Color.green;
		else if (levelnum == 3)
			levelsprite.color = Color.red;
		else
			levelsprite.color = Color.cyan;
	}
}
