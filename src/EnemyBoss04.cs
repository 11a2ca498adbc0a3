/*
 * Runs a boss that opens its mouth and launches a missile enemy at intervals. In stage 0 a timer
 * waits 10 seconds for the first shot, then a random 7 to 10 seconds between shots. Fire tweens
 * the mouth open, and its completion calls GenerateEnemy, which closes the mouth through
 * FinishFire and spawns the missile. Stage 1 spawns enemies every interval until count exceeds
 * maxCount. Stage 2 waits for the positron gun's stage to return to 0. Both of these end through
 * FinishFire, which resets stage to 0.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBoss04 : Enemy {

	public EnemyPositronGunController positronGun;
	public GameObject mouth;
	public GameObject[] enemies;
	public MachineGunController[] machineGuns;
	public BeamGunController[] beamGuns;
	public float interval = 0;
	public float fireInterval = 0;
	public float machineGunDamage = 10.0f;
	public float beamGunDamage = 80.0f;

	private GameObject enemyPrefab;
	private float toggle;
	private int stage;
	private float fireToggle;
	private int count;
	private int maxCount;

	public float baseHP;
	public float growHP;

	public override void Start ()
	{
		base.Start ();
		// Fixed delay before the first shot; Update replaces it with a random one after each shot.
		fireInterval = 10;

		for (var i = 0; i < beamGuns.Length; i++)
		{
			beamGuns[i].damage = (int)beamGunDamage;
		}

		for (var i = 0; i < machineGuns.Length; i++)
		{
			machineGuns[i].damage = machineGunDamage;
		}
	}

	public override void Update ()
	{
		base.Update ();
		
		if (!EnemyManager.Instance().CheckDistance(ent.myTransform, 850))
		{
			if (!arrived)
			{
				StopPath();
				arrived = true;
			}
		}
		
		if (!PlayerController.Instance().ent.alive) return;

		if (stage == 0)
		{
			if (fireToggle < fireInterval)
			{
				fireToggle += TimerController.deltaTime;
			} else {
				fireToggle = 0;
				// Random.Range(2, 5) added to 5 gives 7 to 10 seconds until the next shot.
				fireInterval = 5 + Random.Range(2.0f,5.0f);
				Fire();
			}
		}
		
		if (stage == 1)	
		{
			if (count > maxCount) {
				FinishFire();
			}

			if (toggle < interval)
			{
				toggle += TimerController.deltaTime;
			} else {
				count ++;
				// The tick is added before the interval is subtracted, so the frame's time is not
				// lost from the next cycle.
				toggle += TimerController.deltaTime;
				toggle -= interval;
				GenerateEnemy();
			}
		} else if(stage == 2) {
			if (positronGun.stage == 0) {
				FinishFire();
			}
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		iTween.Stop(mouth);
	}
	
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
		
		if (config == null) return;
		
		// These locals shadow the public baseHP and growHP fields, so those fields are not read
		// here.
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

		originSpeed = baseSpeed * (1 + growSpeed * _level);
		maxHP = baseHP * (1 + growHP * _level);
	}

	public override void GenerateEnemy()
	{
		FinishFire();
		var enemyManager = EnemyManager.Instance();
		Vector3 offset = new Vector3(200,Random.Range(300f,-200f),Random.Range(-1,-0.0001f));
		var obj = enemyManager.GenerateEnemy(EnemyType.EnemyMissile2, enemyManager.transform.position + offset, EnemyPath.FleetPath, 1, 0);
	}
	
	public override void Fire()
	{
		// The rotation takes 1 second, and GenerateEnemy is called only when it completes.
		iTween.RotateTo(mouth, iTween.Hash("islocal",true,"z", 20, "time", 1, "oncompletetarget", gameObject, "oncomplete", "GenerateEnemy"));
	}
	
	public override void FinishFire()
	{
		stage = 0;
		iTween.RotateTo(mouth, iTween.Hash("islocal",true,"z", 0, "time", 1));
	}
}
