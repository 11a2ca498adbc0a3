/*
 * Runs a cat launcher that fires salvos of pooled barrage projectiles in a three-stage cycle.
 * Stage 0 waits loadInterval seconds and refills barrageCount, stage 1 waits for a target, and
 * stage 2 fires one barrage every fireInterval until the count is spent and then returns to stage
 * 0. readyFunc, fireFunc and restFunc run on those changes when they are set. Targets come from
 * OnTriggerStay while in stage 1 or from SetTarget through an attached CatController, and
 * power-ups scale explosion damage and barrage speed when each barrage launches.
 */
using UnityEngine;

[System.Serializable]
public class BarrageLauncherController : WeaponController {

	
	//	weapon
	private float fireToggle;
	public float fireInterval = 0.1f;

	private float loadToggle;
	public float loadInterval = 3f;

	
	private Barrage[] barragePool;
	public int barragePoolSize = 20;
	
	public GameObject barrage;
	
	public WeaponFlag flag;
	
	/// <summary>
	/// 0 is loading, 1 is loaded and waiting for a target, 2 is firing; Update, OnTriggerStay and
	/// SetTarget change it.
	/// </summary>
	private int stage = 0;
	
	//	just for player cat
	public Entity target;
	
	public int barrageCount;
	public int barrageCountMax = 5;
	
	public float explosionDamage;
	public exSprite graphics;
	
	public float barrageSpeed;

	public float baseExpDamage;
	public int baseCount;
	public float baseInterval;

	public CatController cat;

	public GameObject[] barrageObjs;

	public exSpriteAnimation catAnimation;

	private float explosionDamageFactor = 1;
	private float barrageSpeedFactor = 1;

	public AudioClip barrageLaunchClip;

	public System.Action restFunc;
	public System.Action readyFunc;
	public System.Action fireFunc;

	public override void Awake ()
	{
		if( cat != null )
		{
			cat.levelUpFunc = LevelUp;
			cat.setTargetFunc = SetTarget;
			cat.powerUpFunc = PowerUp;
			cat.powerDownFunc = PowerDown;
		}
	}
	
	public override void  Start ()
	{	
		// init pool
		barragePool = new Barrage[barragePoolSize];
		for(int i = 0 ; i < barragePool.Length ; i ++ )
		{
			GameObject obj = (GameObject)GameObject.Instantiate( barrage, gameObject.transform.position, gameObject.transform.rotation );			
			
			barragePool[i] = (Barrage)obj.GetComponent( typeof(Barrage) );
			// The flag is set here and again at each launch.
			barragePool[i].flag = flag;			
			obj.SetActive( false );
		}
		
		if( readyFunc != null )
		{
			readyFunc();
		}
		// Starting full makes the first Update reload at once instead of waiting a whole
		// loadInterval.
		loadToggle = loadInterval;
	}
	
	// Update is called once per frame
	public override void  Update ()
	{
		if( stage == 0 )//打开, 装弹
		{
			if( loadToggle >= loadInterval )
			{
				// Each salvo starts with the full barrageCountMax shots.
				barrageCount = barrageCountMax;
				loadToggle = 0;
				stage = 1;
				if( readyFunc != null ) readyFunc();
			}
			else
			{
				loadToggle += TimerController.deltaTime;
			}
			// Frame 0 is shown while loading or waiting, frame 1 while firing.
			if( catAnimation != null )
				catAnimation.SetFrame( catAnimation.defaultAnimation.name, 0 );
		}
		else if( stage == 1 )//准备射击
		{
			if( catAnimation != null )
				catAnimation.SetFrame( catAnimation.defaultAnimation.name, 0 );
			
			if( target != null ) 
			{
				stage = 2;
				if( fireFunc != null ) fireFunc();
			}
		}
		else if( stage == 2 )//射击, 收起
		{
			if( catAnimation != null )
				catAnimation.SetFrame( catAnimation.defaultAnimation.name, 1 );
			
			// The timer resets to zero here, so time past fireInterval is not carried over.
			if( fireToggle >= fireInterval )
			{
				fireToggle = 0;
				
				// After the last shot, one more interval passes before the empty count sends the
				// launcher back to loading.
				if( barrageCount > 0 )
				{
					barrageCount --;
					
					LaunchBarrage();
				}
				else
				{
					stage = 0;
					if( restFunc != null ) restFunc();
				}
			}
			else
			{
				fireToggle += TimerController.deltaTime;
			}
		}
	}
	
	public override void  OnTriggerStay ( Collider other )
	{	
		// Contacts are ignored while loading or firing.
		if( stage != 1 ) return;
		
		if( flag == WeaponFlag.Player)
		{			
			if( other.GetComponent<Collider>().CompareTag( "Enemy" ) == true )
			{
				if( cat != null )
				{
					// A player launcher with a cat follows the cat's own target and only takes a
					// contact when the cat has none or its target's collider is disabled.
					if( cat.target == null || ( cat.target.GetComponent<Collider>().enabled == false) )
					{
						stage = 2;
						target = other.GetComponent<Collider>().GetComponent( typeof(Entity) ) as Entity;
					}
				}
				else
				{
					stage = 2;
					target = other.GetComponent<Collider>().GetComponent( typeof(Entity) ) as Entity;
				}
			}
		}
		else if (flag == WeaponFlag.Enemy)
		{
			if( other.GetComponent<Collider>().CompareTag( "Player" ) == true )
			{
				stage = 2;
				target = other.GetComponent<Collider>().GetComponent( typeof(Entity) ) as Entity;
			}
		}
	}
	
	public override void  SetTarget ()
	{
		target = cat.target;
		// Jumps straight to firing from any stage, using whatever barrageCount is left.
		stage = 2;
	}
	
	public override void OnDestroy ()
	{
		if(		System.Object.ReferenceEquals( barragePool, null )
		   	) return;
		
		for( int i = 0 ; i < barragePool.Length ; i ++ )
		{
			if( barragePool[i].ent.alive == true )
			{
				barragePool[i].toDestroy = true;
			}
			else
			{
				if( barragePool[i] != null )
					GameObject.Destroy( barragePool[i].gameObject );
			}
		}
	}
	
	public override void LaunchBarrage ()
	{
		if( target != null )
		{
			// The target's position is taken once at launch, and the barrage gets that point
			// rather than the entity.
			Vector3 targetPos  = target.myTransform.position;
		
			for(int i = 0; i < barragePool.Length ; i ++ )
			{
				if( barragePool[i].ent.alive == false )
				{
					if( cat != null )
						if( cat.isCatPreview == false )
							AudioManager.Instance().PlaySFX( barrageLaunchClip );
					
					barragePool[i].Reset(transform);
					barragePool[i].flag = flag;				
					
					barragePool[i].SetTargetPos( targetPos );
					// Explosion damage is truncated to an integer after every factor is applied; the
					// player's damage factor applies to the player's barrages only.
					barragePool[i].explosionDamage = (int)( explosionDamage * explosionDamageFactor * ( flag == WeaponFlag.Player ? PlayerController.Instance().damageFactor : 1 ) );
					barragePool[i].barrageSpeed = barrageSpeed * barrageSpeedFactor;
					break;
				}
			}
		}
	}
	
	public override void LevelUp()
	{
		WeaponManager WM = WeaponManager.Instance();
		// One reload cycle's damage is split over the salvo: DPS 100, base interval 3 and 5
		// barrages give 60 per barrage.
		this.explosionDamage = WM.GetCatDps( WeaponType.BarrageLauncher ) * this.baseInterval / barrageCountMax;
		this.loadInterval = this.baseInterval;
		
		this.barrage = barrageObjs[ cat.level ];		
	}
	
	public override float GetDamage( int _level )
	{
		WeaponManager WM = WeaponManager.Instance();
		
		return WM.GetCatDps( WeaponType.BarrageLauncher, _level ) * this.baseInterval;
	}

	public override float GetDPS ( int _level )
	{ 
		WeaponManager WM = WeaponManager.Instance();
		return WM.GetCatDps( WeaponType.BarrageLauncher, _level );
	}
	
	public override float GetSpeed()
	{
		return 1f / this.baseInterval;
	}
	
	public override int GetRange ()
	{
		return (int)(( GetComponent( typeof( SphereCollider ) ) as SphereCollider ).radius);
	}
	
	public override void RankUp ()
	{
	}
	
	public override void PowerUp ()
	{
		// Doubles explosion damage and raises barrage speed by 20%; both are read at each launch.
		this.explosionDamageFactor = 2;
		this.barrageSpeedFactor = 1.2f;
	}
	
	public override void PowerDown ()
	{
		this.explosionDamageFactor = 1;
		this.barrageSpeedFactor = 1;
	}
}
