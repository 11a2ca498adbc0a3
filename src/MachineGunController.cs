/*
 * Rotating gun that fires pooled bullets at one target at a time, spaced by MGshootInterval times
 * a power-up factor. OnTriggerStay picks a target only when none is held, and a player gun only
 * takes one to its right; the cat's setTargetFunc can replace it through SetTarget0. Update
 * accumulates time, and once the interval has passed and the target is still alive and collidable,
 * it aims, fires through Shoot and carries the leftover time. The gun's z rotation eases toward
 * originRotation every frame. LevelUp sets per-bullet damage so that shots per second times damage
 * equals the cat's DPS.
 */
using UnityEngine;

[System.Serializable]
public class MachineGunController : WeaponController {
	public float MGshootToggle = 0;
	public float MGshootInterval = 0.2f;
	public float bulletSpeed;
	public GameObject bullet;
	private Bullet[] bulletPool;
	public int bulletPoolSize = 30;
	
	private Transform myTransform;
	public WeaponFlag flag;
	public float damage = 10;
	public Entity target;

	public Transform gun;
	private float originRotation;
	
	//Showing
	public exSprite graphics;
	public float baseDamage;
	public float baseInterval;
	public CatController cat;
	
	public bool freezeRotate;
	
	public AudioClip[] mgClip;
	public Transform bulletTransform;
	
	public GameObject[] bulletObjs;
	public Animation gunAnimation;
	
	private float MGshootIntervalFactor = 1;
	
	//Boom!
	public GameObject shootingBoom;
	
	public override void Awake()
	{
		//Executed immediately after instantiate
		myTransform = transform;
		//Assign callbacks to cat.
		if(cat!=null){

			cat.levelUpFunc += LevelUp;
			cat.powerUpFunc += PowerUp;
			cat.powerDownFunc += PowerDown;
			cat.setTargetFunc += SetTarget0;
			
			if(cat.isCatPreview)
				SetLevel(1);
			
		}
		
		// Starts the gun at -90 degrees on z, matching originRotation.
		if(gun != null){
			Vector3 eulerAngles = gun.eulerAngles;
			eulerAngles.z = -90;
			gun.eulerAngles = eulerAngles;
			
			originRotation = -90;
						
		}
	}
	
	public override void SetLevel(int _level)
	{
		cat.level = _level;
		LevelUp();
	}

	public override void Start () {
		
		//init bulletPool
		bulletPool = new Bullet[bulletPoolSize];
		for (int i = 0; i<bulletPool.Length; i++) {
			GameObject _bullet = Instantiate(bullet,transform.position,transform.rotation) as GameObject;
			bulletPool[i] = _bullet.GetComponent(typeof(Bullet)) as Bullet;

			_bullet.SetActive(false);
		}

		// With no gun transform the whole object rotates. Start runs after Awake, so Awake's
		// initial rotation is skipped in that case.
		if(gun == null){
			gun = myTransform;
		}
	}
	
	
	
	public override void Update () {

		
		float interval = MGshootIntervalFactor * MGshootInterval;
		// Time accumulates only while it is below the interval; once that is reached, firing waits
		// for a valid target.
		if(MGshootToggle < interval) 
			MGshootToggle += TimerController.deltaTime;
		else
		{
			if(target != null)
				if(target.alive && target.GetComponent<Collider>().enabled){
					
					if(!freezeRotate){
						Vector3 direction = target.myTransform.position - myTransform.position;
						float angle = Vector3.Angle( direction ,Vector3.up );
						// A player gun aims only at targets to its right, and an enemy gun only at
						// targets to its left. A target on the other side is dropped so that
						// OnTriggerStay can choose again.
						if(flag == WeaponFlag.Player){
							if(direction.x > 0)
								originRotation = -angle;
							else
								target = null;
						}else if(flag == WeaponFlag.Enemy){
							if(direction.x > 0)
								target = null;
							else
								originRotation = angle;
						}
					}
					
					Vector3 eulerAngles = gun.eulerAngles;
					eulerAngles.z = originRotation;
					gun.eulerAngles = eulerAngles;
								
					// A target dropped above for being on the wrong side is not fired at.
					if(target != null)
						Shoot();
					// Adds this frame's time and then subtracts one interval, keeping the
					// overshoot: an interval of 0.2, a timer of 0.21 and a 0.02 frame leave 0.03.
					MGshootToggle += TimerController.deltaTime;
					MGshootToggle -= interval;
				}
				else target = null;
		}
				
		// With no target, a player gun rests at -89 degrees, while an enemy gun holds its last
		// angle.
		if(target == null)
			if(flag == WeaponFlag.Player)
				originRotation = -89;
		
		if(gun != null){
			// Eases toward originRotation each frame at a rate of 15 times deltaTime, and
			// LerpAngle takes the shorter way round.
			float angle = Mathf.LerpAngle(gun.eulerAngles.z, originRotation, TimerController.deltaTime * 15);
			Vector3 eulerAngles = gun.eulerAngles;
			eulerAngles.z = angle;
			gun.eulerAngles = eulerAngles;
		}
	}
	
	public override void SetTarget(Entity _target)
	{
		target = _target;
	}

	public override void OnTriggerStay(Collider other){
		if(target != null) return;
		if(flag == WeaponFlag.Player)
		{
			if(other.CompareTag("Enemy")){
			
				Entity _ent = other.GetComponent<Collider>().GetComponent(typeof(Entity)) as Entity;
				if(_ent.CanTarget()){
					Vector3 direction = other.GetComponent<Collider>().transform.position - myTransform.position;
					if(direction.x > 0)
					{
						SetTarget(_ent);
					}
				}
			}
		}else if(flag == WeaponFlag.Enemy){
			if(other.CompareTag("Player"))
				SetTarget(other.GetComponent<Collider>().GetComponent(typeof(Entity)) as Entity);
		}
	}
	
		
	public override void Shoot()
	{
		
		if(mgClip.Length > 0){
			AudioManager am = AudioManager.Instance();
			if(cat!=null){
				if(!cat.isCatPreview)
				{
					am.PlaySFX(mgClip[Random.Range(0, mgClip.Length)]);
				}
			}
		}
		
		for (int i = 0; i<bulletPool.Length; i++) {
			if(!bulletPool[i].alive){
				
				if(gunAnimation != null)
					gunAnimation.Play();
				bulletPool[i].Reset(bulletTransform);
				bulletPool[i].flag = flag;
				// Player bullets apply the player's global factor before the damage is truncated
				// to an int; enemy bullets use damage as is.
				bulletPool[i].damage = (int)(damage * (flag == WeaponFlag.Player ? PlayerController.Instance().damageFactor : 1));
				bulletPool[i].speed = bulletSpeed;
				if(target != null)
					bulletPool[i].target = target.gameObject;
				break;
			}
		}
	}
	
	public override void OnDestroy()
	{
		if(bulletPool == null) return;
		for (int i=0; i<bulletPool.Length; i++) {
			if(bulletPool[i].alive)
				bulletPool[i].toDestroy = true;
			else{
				if(bulletPool[i]!=null)
					GameObject.Destroy(bulletPool[i].gameObject);
			}
		}
	}
	
	public override void SetTarget0()
	{
		target = cat.target;
	}
	
	public override void LevelUp()
	{
		// damage comes from GetDamage at the new level, so baseInterval must be set or damage is
		// 0.
		damage = GetDamage(cat.level);
		MGshootInterval = baseInterval;
		
		bullet = bulletObjs[cat.level];

	}
	
	public override float GetDamage(int _level)
	{
		WeaponManager wm = WeaponManager.Instance();
		// Per-shot damage is DPS times the base interval, so 50 DPS at 0.2 s gives 10 per bullet.
		return wm.GetCatDps(WeaponType.MachineGun, _level) * baseInterval;
	}
	
	public override float GetDPS(int _level)
	{
		WeaponManager wm = WeaponManager.Instance();
		return wm.GetCatDps(WeaponType.MachineGun, _level);
	}
	public override float GetSpeed()
	{
		// Returns shots per second, for example 5 for a base interval of 0.2; a zero interval
		// gives infinity.
		return 1f / baseInterval; 
	}

	public override int GetRange()
	{
		return (int)(GetComponent(typeof(SphereCollider)) as SphereCollider).radius;
	}
	
	public override void PowerUp()
	{
		// Shortens the interval by a factor of 1.15, so 0.2 s becomes about 0.174 s.
		MGshootIntervalFactor = 1 / 1.15f;
	}
	
	public override void PowerDown()
	{
		MGshootIntervalFactor = 1;
	}
	
	public override void SetShootIntervalFactor(float _factor)
	{
		MGshootIntervalFactor = _factor;
	}
}
