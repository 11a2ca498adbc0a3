using UnityEngine;

/// <summary>
/// Base of every enemy. Start fills HP; Hurt lowers it (double while frozen); Update dies once at
/// HP 0 or below, giving score and coins. The boss hooks are empty here and overridden by bosses.
/// </summary>
[System.Serializable]
public class Enemy : MonoBehaviour
{
	public EnemyType type;
	public float maxHP = 100;
	public float HP;
	public float hitHurt;
	public float originSpeed = 100;
	public int coins;
	public int score;

	public Entity ent;
	public bool arrived;
	public EnemyHPBar bar;
	public Component icon;
	public exSprite sprite;
	public GameObject explosion;
	public GameObject boom_coin;

	public bool freezing;
	public float freezeToggle;
	public float freezeInterval = 3;
	public float colorLerp;
	public Color flashColor = Color.red;

	private Color color = Color.white;

	public virtual void Awake()
	{
		ent = GetComponent(typeof(Entity)) as Entity;
	}

	public virtual void Start()
	{
		HP = maxHP;
	}

	/// <summary>
	/// Takes maxHP, hitHurt, originSpeed, coins and score from this type's config row; with no row
	/// the inspector values stay.
	/// </summary>
	public virtual void LevelUp(float _level)
	{
		ConfigHelper ch = ConfigHelper.Instance();
		EnemyConfigData config = null;
		for (var i = 0; i < ch.enemyConfig.config.Length; i++)
		{
			if (type == ch.enemyConfig.config[i].type)
			{
				config = ch.enemyConfig.config[i];
				break;
			}
		}
		if (config == null) return;

		maxHP = config.baseHP * (1 + config.growHP * _level);
		hitHurt = config.baseHitHurt * (1 + config.growHitHurt * _level);
		originSpeed = config.baseSpeed * (1 + config.growSpeed * _level);
		coins = config.coins;
		score = config.score;
	}

	public virtual void Update()
	{
		if (freezing)
		{
			freezeToggle += TimerController.deltaTime;
			if (freezeToggle >= freezeInterval)
			{
				freezing = false;
				SetColor(Color.white);
			}
		}

		if (colorLerp > 0)
		{
			colorLerp -= TimerController.deltaTime * 5;
			if (colorLerp < 0) colorLerp = 0;
			UpdateColor();
		}

		if (ent.alive && HP <= 0)
		{
			HP = 0;
			ent.alive = false;
			Explode();
			ScoreManager.Instance().Kill(score, coins);
			if (boom_coin != null && coins > 0)
				Instantiate(boom_coin, transform.position, Quaternion.identity);
			Die();
		}
	}

	public virtual void OnDestroy()
	{
	}

	/// <summary>
	/// An enemy that is alive hurts the ship it first touches by its hitHurt.
	/// </summary>
	public virtual void OnCollisionEnter(Collision other)
	{
		PlayerController player = other.gameObject.GetComponent(typeof(PlayerController)) as PlayerController;
		if (ent.alive && player != null)
			player.Hurt(hitHurt, HurtType.Normal);
	}

	public virtual void Hurt(float _damage, HurtType _type, WeaponType _weapon)
	{
		float times = 1;
		if (_type == HurtType.Freeze)
		{
			freezeToggle = 0;
			freezing = true;
			SetColor(Color.blue);
		} else {
			if (!freezing)
				Flash();
		}

		// Frozen enemies take double damage. The score still records the unmultiplied damage.
		if (freezing) times = 2; else times = 1;
		HP -= _damage * times;

		if (bar != null)
			bar.SetValue(HP / maxHP);
		ScoreManager.Instance().Damage(_damage, _type);
	}

	public virtual void Explode()
	{
		if (explosion != null)
			Instantiate(explosion, transform.position, Quaternion.identity);
	}

	public virtual void Die()
	{
		ent.alive = false;
		Destroy(gameObject);
	}

	public virtual void StopPath()
	{
		CustomPath path = GetComponent(typeof(CustomPath)) as CustomPath;
		if (path != null)
			path.StopMove();
	}

	public virtual float GetSpeed()
	{
		return originSpeed;
	}

	public virtual bool GetIsFreezing()
	{
		return freezing;
	}

	/// <summary>
	/// True while the enemy is still off screen, to the right of it.
	/// </summary>
	public virtual bool CheckDistance()
	{
		return EnemyManager.Instance().CheckCenterDistance(transform, 0);
	}

	public virtual void SetColor(Color c)
	{
		color = c;
		UpdateColor();
	}

	public virtual void Flash()
	{
		colorLerp = 1;
		UpdateColor();
	}

	/// <summary>
	/// The sprite shows the set colour, turned toward flashColor by colorLerp (1 right after a hit).
	/// </summary>
	public virtual void UpdateColor()
	{
		if (sprite != null)
			sprite.color = Color.Lerp(color, flashColor, colorLerp);
	}

	public virtual void FunnelStage() {}
	public virtual void BeamStage() {}
	public virtual void GotoBeamStage() {}
	public virtual void GenerateDropBomb() {}
	public virtual void GenerateSnowman() {}
	public virtual void GenerateEnemy() {}
	public virtual void Fire() {}
	public virtual void FinishFire() {}
}
