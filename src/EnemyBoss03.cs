/*
 * Runs a two-phase boss. It starts with its funnel and machine gun active. When HP drops below
 * half of maxHP, it explodes, starts its lightning and plays a foot rotation that ends by
 * switching to its beam guns. Update only acts on stage 1, so that switch happens once. Whatever
 * the stage, Update spawns a snowman enemy and a drop bomb on their own intervals while the player
 * is alive.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBoss03 : Enemy
{
	public EnemyPositronGunController positronGun;
	public BeamGunController[] beamGun;
	public FunnelController funnel;
	public MachineGunController machineGun;
	public float chargeInterval = 7;
	public GameObject foot1;
	public GameObject foot2;

	public ParticleEmitter lightning;

	public Transform dropBombPosition;

	public float funnelDamage = 30.0f;
	public float beamGunDamage = 100.0f;
	public float machineGunDamage = 20.0f;
	public float generateSnowmanInterval = 6.0f;
	public float generateDropBombInterval = 4.0f;
	
	/// <summary>
	/// 0 while the feet are turning, 1 in the funnel phase, 2 in the beam phase.
	/// </summary>
	private int	   	stage;
	private float 	chargeToggle;	
	private float 	generateSnowmanToggle;
	private float   generateDropBombToggle;
	private GameObject dropBombPrefab;
	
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

		for (var i = 0; i < beamGun.Length; i++)
		{
			// Beam damage scales from a fixed 200 rather than from beamGunDamage; with growDamage
			// 0.5 and level 2 it is 200 × (1 + 1) = 400.
			beamGun[i].damage = (int)(200 * (1 + growDamage * _level));
		}
		maxHP = baseHP * (1 + growHP * _level);
		originSpeed = baseSpeed * (1 + growSpeed * _level);
	}

	public override void Start ()
	{
		base.Start ();
		dropBombPrefab = Resources.Load("Enemy/DropBomb",typeof(GameObject)) as GameObject;
		funnel.damage = (int)funnelDamage;
		machineGun.damage = machineGunDamage;
		// If LevelUp ran before Start, this replaces its scaled beam damage with the unscaled
		// beamGunDamage.
		for (var i = 0; i < beamGun.Length; i++)
		{
			beamGun[i].damage = (int)beamGunDamage;
		}
		FunnelStage();
	}
	
	public override void FunnelStage()
	{
		stage = 1;
		funnel.gameObject.SetActive(true);
		machineGun.gameObject.SetActive(true);
		for (var i = 0; i < beamGun.Length; i++) 
		{
			beamGun[i].gameObject.SetActive(false);	
		}
	}
	
	public override void BeamStage()
	{
		stage = 2;
		for (var i = 0; i < beamGun.Length; i++) 
		{
			beamGun[i].gameObject.SetActive(true);	
		}
		funnel.gameObject.SetActive(false);
		machineGun.gameObject.SetActive(false);	
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		iTween.Stop(foot2);
	}
	
	public override void GotoBeamStage()
	{
		stage = 0;
		iTween.RotateTo(foot1, iTween.Hash("z", 0, "time", 5));
		// Foot2 starts 2 seconds later and finishes 7 seconds after the call. Its oncomplete
		// callback calls BeamStage on this object, which sets stage 2.
		iTween.RotateTo(foot2, iTween.Hash("delay", 2, "z", -180, "time", 5, "oncompletetarget", gameObject, "oncomplete", "BeamStage"));
	}
	
	public override void Update()
	{
		base.Update();
		
		if (!EnemyManager.Instance().CheckDistance(ent.myTransform, 850)){
			if (!arrived){
				StopPath();
				arrived = true;
			}
		}
		
		if (!PlayerController.Instance().ent.alive) return;
		
		if (stage == 0){

		} else if (stage == 1){
			// GotoBeamStage sets stage to 0, so this branch runs only once.
			if (HP < 0.5f * maxHP){
				Explode();
				lightning.emit = true;
				GotoBeamStage();
			}
		} else if(stage == 2){
			
		}

		// Subtracting the interval keeps the overshoot: with an interval of 6 and a total of 6.02,
		// a snowman spawns and 0.02 carries into the next cycle.
		generateSnowmanToggle += TimerController.deltaTime;
		if (generateSnowmanToggle >= generateSnowmanInterval)
		{
			GenerateSnowman();
			generateSnowmanToggle -= generateSnowmanInterval;
		}

		generateDropBombToggle += TimerController.deltaTime;
		if (generateDropBombToggle >= generateDropBombInterval)
		{
			GenerateDropBomb();
			generateDropBombToggle -= generateDropBombInterval;
		}
	}
	
	public override void GenerateDropBomb()
	{
		DropBomb bomb = null;
		// No bomb is created when there is no cat slot; otherwise one spawns at dropBombPosition
		// and drops toward the slot.
		EquipSlot slot = InputManager.Instance().GetCatSlot();
		if (slot != null)
		{
			bomb = ((GameObject)Instantiate(dropBombPrefab,dropBombPosition.position,Quaternion.identity)).GetComponent(typeof(DropBomb)) as DropBomb;
			bomb.Drop(slot.transform);
		}
	}
	
	public override void GenerateSnowman()
	{
		var enemyManager = EnemyManager.Instance();
		// The spawn point is 200 along x from the enemy manager, between 200 below and 300 above
		// it, with a z jitter of up to 1 either way.
		Vector3 offset = new Vector3(200,Random.Range(300f,-200f),Random.Range(-1f,1f));
		var obj = enemyManager.GenerateEnemy(EnemyType.EnemySnowman, enemyManager.transform.position + offset, EnemyPath.Straight, 0,0);

	}
}
