/*
 * Launcher that fires pooled missiles at one target at a time, once per shootInterval times
 * shootIntervalFactor. A target comes from the trigger only when none is held, or from the cat
 * through SetTarget, and Update drops it once it dies or loses its collider. Awake wires the cat
 * callbacks. Start builds the pool from the current missle prefab. LevelUp sets per-missile damage
 * and the interval from the cat's DPS.
 */
using UnityEngine;

[System.Serializable]
public class MissleLauncherController : WeaponController {
	public GameObject missle;
	private float shootToggle = 0;
	public float shootInterval = 1;
	public Missle[] misslePool;
	public int misslePoolSize = 10;
	public Transform myTransform;
	public WeaponFlag flag;
	public float damage;
	
	//Showing
	public exSprite graphics;
	public float baseDamage;
	public float baseInterval;
	public CatController cat;
	public Entity target;
	public Transform missleTransform;
	
	public GameObject[] missleObjs;
	
	public Animation missCatAnimation;
	
	public float shootIntervalFactor = 1;
	
	public AudioClip missileLaunchClip;
	
	public GameObject fireGlow;
	
	public override void Awake()
	{
		//Executed immediately after instantiate
		myTransform = transform;
		
		//Assign callbacks to cat.
		if(cat!=null){
			cat.levelUpFunc += LevelUp;
			cat.setTargetFunc += SetTarget;
			cat.powerUpFunc += PowerUp;
			cat.powerDownFunc += PowerDown;
			
			
			if(cat.isCatPreview)
				SetLevel(1);
			
		}
	}
	
	public override void SetLevel(int _level)
	{
		cat.level = _level;
		LevelUp();
	}
	
	public override void Start () {
		
		//init missilePool
		misslePool = new Missle[misslePoolSize];
		for (int i = 0; i<misslePool.Length; i++) {
			GameObject _missle = Instantiate(missle,transform.position,transform.rotation) as GameObject;
			misslePool[i] = _missle.GetComponent(typeof(Missle)) as Missle;
			misslePool[i].flag = flag;
			_missle.SetActive(false);
		}

	}
	
	
	
	public override void Update () {
		
		float interval = shootIntervalFactor * shootInterval;
		
		// Time is banked up to one interval, and firing then waits for a live target. The
		// overshoot is kept by adding this frame's time and subtracting one interval.
		if(shootToggle < interval) 
			shootToggle += TimerController.deltaTime;
		else
		{
			if(target != null)
				if(target.alive && target.GetComponent<Collider>().enabled){
					shootToggle += TimerController.deltaTime;
					shootToggle -= interval;
					LaunchMissle(target.myTransform);
				}
				else target = null;
		}
	}
	
	
	public override void OnTriggerStay(Collider other){
		if(target != null) return;
		if(flag == WeaponFlag.Player)
		{
			if(other.GetComponent<Collider>().CompareTag("Enemy")){
				
				Entity _ent = other.GetComponent<Collider>().GetComponent(typeof(Entity)) as Entity;
					
				// A player launcher checks that the enemy is alive, collidable and targetable,
				// while an enemy launcher accepts any collider tagged Player.
				if(_ent.alive && _ent.GetComponent<Collider>().enabled && _ent.CanTarget()){
					target = _ent;
				}
			}
		}else if(flag == WeaponFlag.Enemy){
			if(other.GetComponent<Collider>().CompareTag("Player"))
				target = other.GetComponent<Collider>().GetComponent(typeof(Entity)) as Entity;
		}
	}
	
	public override void LaunchMissle(Transform _target)
	{
		for (int i = 0; i<misslePool.Length; i++) {
			// Reuses the first missile whose entity is not alive. If all are busy nothing fires,
			// although Update has already spent the interval.
			if(!misslePool[i].ent.alive){
				if(fireGlow != null)
					Instantiate(fireGlow, missleTransform.position, Quaternion.identity);
				if(missCatAnimation!=null)
					missCatAnimation.Play();
				
				if(cat!=null && !cat.isCatPreview)
					AudioManager.Instance().PlaySFX(missileLaunchClip);
				
				misslePool[i].Reset(missleTransform);
				misslePool[i].SetTarget(_target);
				misslePool[i].flag = flag;
				// Missile damage stays a float and is scaled by the player's global factor only
				// for player launchers.
				misslePool[i].damage = damage * (flag == WeaponFlag.Player ? PlayerController.Instance().damageFactor : 1);
				break;
			}
		}
	}
	
	public override void SetTarget()
	{
		// cat.target must carry an Entity component, or target becomes null and Update waits for
		// the trigger to supply one.
		target = cat.target.gameObject.GetComponent(typeof(Entity)) as Entity;
	}

	
	public override void OnDestroy()
	{
		if(misslePool == null) return;
		for (int i=0; i<misslePool.Length; i++) {
			if(misslePool[i].ent.alive)
				misslePool[i].toDestroy = true;
			else{
				if(misslePool[i]!=null)
					GameObject.Destroy(misslePool[i].gameObject);
			}
		}
	}
	
	public override void LevelUp()
	{
		WeaponManager wm = WeaponManager.Instance();
		// With a baseInterval of 1 and 40 DPS, each missile deals 40; shootInterval is also reset
		// to baseInterval.
		damage = wm.GetCatDps(WeaponType.MissleLauncher) * baseInterval;
		shootInterval = baseInterval;
		// The prefab is indexed by level, and missiles already in the pool keep their old prefab.
		missle = missleObjs[cat.level];
	}
	
	public override float GetDamage(int _level)
	{
		WeaponManager wm = WeaponManager.Instance();
		return wm.GetCatDps(WeaponType.MissleLauncher, _level) * baseInterval;
	}
	
	public override float GetDPS(int _level)
	{
		WeaponManager wm = WeaponManager.Instance();
		return wm.GetCatDps(WeaponType.MissleLauncher, _level);
	}
	
	public override float GetSpeed()
	{
		return 1f / baseInterval; 
	}

	public override int GetRange()
	{
		return (int)(GetComponent(typeof(SphereCollider)) as SphereCollider).radius;
	}
	
	public override void RankUp()
	{
		
	}
	
	public override void PowerUp()
	{
		// Divides the interval by 1.15, so 1 s becomes about 0.87 s.
		shootIntervalFactor = 1/1.15f;
	}
	
	public override void PowerDown()
	{
		shootIntervalFactor = 1;
	}
	
}
