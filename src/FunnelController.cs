/*
 * Player or enemy turret that throws pooled fangs at targets inside its trigger and swaps its idle
 * and attack visuals. Awake hooks level, target and power callbacks onto a CatController on the
 * same object. Start fills the pool from whichever fang prefab is set at that moment.
 * OnTriggerStay and SetTarget both call LaunchFang, which is throttled by shootToggle (refilled in
 * Update) and reuses the first fang whose entity is not alive. Update shows the attack object
 * while CheckFang finds any fang alive.
 */
using UnityEngine;

[System.Serializable]
public class FunnelController : WeaponController
{

	public WeaponFlag flag;
	public float shootToggle = 0;
	public float shootInterval = 0.1f;
	public Fang[] fangPool;
	public int fangPoolSize = 10;
	public GameObject fang;
	public int damage = 50;
	public Transform myTransform;
	
	
	//Showing
	public exSprite graphics;
	public int baseDamage;
	
	private CatController cat;
	
	public GameObject[] fangObjs;
	
	public GameObject idleObj;
	public GameObject fightObj;
	
	public exSpriteAnimation idleAnimation;
	public exSpriteAnimation fightAnimation;
	
	public float damageFactor = 1;
	
	public AudioClip fangClip;
	
	public override void Awake()
	{
		//Executed immediately after instantiate

		//TryCastComponnt to cat and assign callback.
		myTransform = transform;
		cat = GetComponent(typeof(CatController)) as CatController;
		if(cat!=null){
			cat.levelUpFunc += LevelUp;
			cat.setTargetFunc += SetTarget;
			cat.powerUpFunc += PowerUp;
			cat.powerDownFunc += PowerDown;
			
			
			
			if(cat.isCatPreview)
				SetLevel(1);
			
		}
		// Only fightObj is checked here, so idleObj and idleAnimation must be assigned whenever
		// fightObj is.
		if(fightObj!=null){
			fightObj.SetActive(false);
			idleObj.SetActive(true);
			idleAnimation.Play("FunnelCat_Idle");
		}
	}
	
	/// <summary>
	/// Sets the cat's level and reruns LevelUp so that damage and the fang prefab follow it; this
	/// needs a CatController.
	/// </summary>
	public override void SetLevel(int _level)
	{
		cat.level = _level;
		LevelUp();
	}

	public override void Start () {
		//init fangPool
		fangPool = new Fang[fangPoolSize];
		float angle = 360.0f / fangPool.Length ;
		for (int i=0; i<fangPool.Length; i++) {
			GameObject _fang = Instantiate(fang,transform.position,transform.rotation) as GameObject;
			fangPool[i] = _fang.GetComponent(typeof(Fang)) as Fang;
			fangPool[i].flag = flag;
			_fang.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns true when at least one pooled fang is still alive; Update uses this to choose
	/// between the attack and idle visuals.
	/// </summary>
	public override bool CheckFang()
	{
		for (int i =0; i< fangPool.Length; i++) {
			if(fangPool[i].ent.alive)
				return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Runs for each collider in the trigger on every physics step, and LaunchFang's throttle
	/// limits how often a shot actually goes out. For a player turret, a target chosen by the cat
	/// takes priority over the collider that caused this call.
	/// </summary>
	public override void OnTriggerStay(Collider other)
	{
		
		if(flag == WeaponFlag.Player)
		{
			if(other.GetComponent<Collider>().CompareTag("Enemy")){
				
				if(cat.target!=null){
					if(cat.target.CanTarget())
						LaunchFang(cat.target.transform);
				}else{
					Entity _ent = other.GetComponent<Collider>().GetComponent(typeof(Entity)) as Entity;
					if(_ent.alive && _ent.GetComponent<Collider>().enabled && _ent.CanTarget() && other.GetComponent<Collider>().enabled )
						LaunchFang(other.GetComponent<Collider>().transform);
				}
			}
		}
		else if(flag == WeaponFlag.Enemy){
			if(other.GetComponent<Collider>().CompareTag("Player"))
			{
				LaunchFang(other.GetComponent<Collider>().transform);
			}
		}
		
	}
	
	public override void Update () {
		
		// The timer stops growing once it reaches the interval, so idle time never banks more than
		// one shot.
		if(shootToggle < shootInterval) 
			shootToggle += TimerController.deltaTime;
		
		if(flag == WeaponFlag.Player){
			if(CheckFang()){
				if(!fightObj.activeInHierarchy){
					if(!fightAnimation.IsPlaying("FunnelCat_Attack"))
						fightAnimation.Play("FunnelCat_Attack");
					fightObj.SetActive(true);
					idleObj.SetActive(false);
				}
			}else{
				if(!idleObj.activeInHierarchy){
					if(!idleAnimation.IsPlaying("FunnelCat_Idle"))
						idleAnimation.Play("FunnelCat_Idle");
					fightObj.SetActive(false);			
					idleObj.SetActive(true);
				}
			}
		}
		
		
		
	}
	
	public override void LaunchFang(Transform _target)
	{
		if(shootToggle < shootInterval) return;
		// Subtracting rather than zeroing keeps any overshoot: with an interval of 0.1 and a timer
		// of 0.13, 0.03 carries over. The shot is spent even when every fang is busy and none
		// launches.
		shootToggle -= shootInterval;

		for (int i=0; i<fangPool.Length; i++) {
			if(!fangPool[i].ent.alive){
				if(GetComponent<AudioSource>()!=null)
					if(cat!=null && !cat.isCatPreview)
						AudioManager.Instance().PlaySFX(fangClip);
				
				// Three multipliers stack: e.g. 50 base, 2 under power-up and a player factor of
				// 1.5 give 150 per hit; an enemy's fangs take no player factor.
				fangPool[i].damage = (int)(damage * damageFactor * (flag == WeaponFlag.Player ? PlayerController.Instance().damageFactor : 1));
				fangPool[i].Reset(myTransform);
				fangPool[i].SetHome(myTransform);
				fangPool[i].SetTarget(_target);
				fangPool[i].flag = flag;
				// Clears the parent so the fang no longer follows another transform.
				fangPool[i].myTransform.parent = null;
				break;
			}
		}
	}
	
	public override void OnDestroy()
	{
		// Fangs still in flight are flagged to destroy themselves, and idle ones are destroyed at
		// once.
		if(fangPool == null) return;
		for (int i=0; i<fangPool.Length; i++) {
			if(fangPool[i].ent.alive)
				fangPool[i].toDestroy = true;
			else {
				if(fangPool[i]!=null)
					GameObject.Destroy(fangPool[i].gameObject);
			}
		}
	}
	
	public override void SetTarget()
	{
		LaunchFang(cat.target.transform);
	}
	
	public override void LevelUp()
	{
		// Each fang deals the cat's funnel DPS scaled by 0.38 and truncated, so a DPS of 100 gives
		// 38.
		damage = (int)(WeaponManager.Instance().GetCatDps(WeaponType.Funnel) * 0.38f);
		// The prefab is indexed by level, so fangObjs needs an entry for every level reached. Only
		// a pool built later in Start uses it.
		fang = fangObjs[cat.level];
		
	}
	
	public override float GetDamage(int _level)
	{
		WeaponManager wm = WeaponManager.Instance();
		return wm.GetCatDps(WeaponType.Funnel, _level) * 0.38f;
	}
	
	public override float GetDPS(int _level)
	{
		WeaponManager wm = WeaponManager.Instance();
		return wm.GetCatDps(WeaponType.Funnel, _level);
	}
	
	public override float GetSpeed()
	{
		return 2.63157894737f; 
	}
		
	public override int GetRange()
	{
		// Range is the SphereCollider radius truncated to an int, so 4.9 gives 4; this needs a
		// SphereCollider on the object.
		return (int)(GetComponent(typeof(SphereCollider)) as SphereCollider).radius;
	}
	
	public override void RankUp()
	{
		
	}
	
	public override void PowerUp()
	{
		// Doubles fang damage until PowerDown restores it to 1. The factor is read at each launch.
		damageFactor = 2;
	}
	
	public override void PowerDown()
	{
		damageFactor = 1;
	}
	
	
}
