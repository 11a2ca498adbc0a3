/*
 * Drives a cat weapon that fires pooled baozi projectiles at one target at a time. Awake hooks the
 * level, power and target callbacks of an attached CatController and sets the gun's starting
 * angle, and Start fills the projectile pool. Update counts time with TimerController.deltaTime
 * and raises the animator's "attack" trigger once the scaled interval has passed and the target is
 * still alive with an enabled collider. LaunchBaozi does the aiming and firing, and it drops a
 * target that lies on the wrong side.
 */
using UnityEngine;

[System.Serializable]
public class BaoziCatController : WeaponController
{

	//	weapon

	public float MGshootToggle;
	/// <summary>
	/// Seconds between attack triggers before MGshootIntervalFactor is applied; LevelUp resets it
	/// to baseInterval.
	/// </summary>
	public float MGshootInterval = 0.2f;
	
	public float bulletSpeed;
	public GameObject bullet;
	/// <summary>
	/// Fixed set of projectiles made in Start; LaunchBaozi reuses the first one whose alive flag is
	/// false and skips the shot if none is idle.
	/// </summary>
	private Baozi[] bulletPool;
	public int bulletPoolSize = 30;
	private Transform myTransform;
	public WeaponFlag flag;
	public float damage =10;
	
	//	just for player cat
	public Entity target;
	public Transform gun;
	/// <summary>
	/// Z angle in degrees written to the gun on each launch: negative for a player gun, positive
	/// for an enemy gun.
	/// </summary>
	private float originRotation;
	public exSprite graphics;

	public float baseDamage;
	public float baseInterval;
	
	public CatController cat;

	public bool freezeRotate;

	public AudioClip[] mgClip;

	public Transform bulletTransform;

	public GameObject[] bulletObjs;
	
	public Animator animator;

	/// <summary>
	/// Multiplies MGshootInterval; PowerUp sets it to 1/1.15, about 0.87, so attacks come about 15%
	/// more often.
	/// </summary>
	private float MGshootIntervalFactor = 1;
	
	public GameObject shootingBoom;
	public Entity targetForPreview;
	
	public override void Awake ()
	{
		myTransform = gameObject.transform;
		
		if( cat != null )
		{
			cat.levelUpFunc = LevelUp;
			cat.powerUpFunc = PowerUp;
			cat.powerDownFunc = PowerDown;
			cat.setTargetFunc = SetTarget;
			// A preview cat is set to level 1 here, which runs LevelUp and loads its damage,
			// interval and bullet prefab.
			if( cat.isCatPreview ) SetLevel( 1 );
		}

		if( gun != null )
		{
			// The gun starts at -90 degrees about z, and originRotation matches so a launch that
			// computes no new angle keeps that pose.
			Vector3 rot = gun.eulerAngles;
			rot.z = -90f;
			gun.eulerAngles = rot;
			originRotation = -90f;
		}
	}
	
	public override void SetLevel( int _level )
	{
		cat.level = _level;
		LevelUp();
	}
	
	public override void  Start ()
	{	
		// init pool
		bulletPool = new Baozi[bulletPoolSize];
		for(int i = 0 ; i < bulletPool.Length ; i ++ )
		{
			// The pool copies whichever bullet prefab is set when Start runs; a later LevelUp
			// changes the bullet field but not these objects.
			GameObject obj = (GameObject)GameObject.Instantiate( bullet, gameObject.transform.position, gameObject.transform.rotation );			
			bulletPool[i] = obj.GetComponent( typeof(Baozi) ) as Baozi;
			obj.SetActive( false );
		}
		
		// Without a separate gun transform, LaunchBaozi moves and rotates the weapon's own
		// transform.
		if( gun == null ) gun = myTransform;
	}
	
	// Update is called once per frame
	public override void  Update ()
	{
		// Example: an interval of 0.2 with the power-up factor of 1/1.15 gives about 0.174
		// seconds.
		float factoredMGShootInterval = MGshootIntervalFactor * MGshootInterval;
		if( MGshootToggle >= factoredMGShootInterval )
		{
			if( target != null )
			{
				if( target.alive && target.GetComponent<Collider>().enabled == true )
				{
					animator.SetTrigger( "attack" );
					
					// Adding this frame's time and then subtracting the interval keeps the
					// overshoot: toggle 0.25, delta 0.02 and interval 0.2 leave 0.07.
					MGshootToggle += TimerController.deltaTime;
					MGshootToggle -= factoredMGShootInterval;										
				}
				else
				{
					// A dead or collider-disabled target is dropped so OnTriggerStay can pick a
					// new one.
					target = null;
				}
			}
		}
		else
		{
			MGshootToggle += TimerController.deltaTime;
		}
		
		if( target == null && flag == WeaponFlag.Player )
		{
			originRotation = -89;
		}
	}
	
	public override void  SetTarget ( Entity _target )
	{
		target = _target;
	}
	
	public override void  OnTriggerStay ( Collider other )
	{
		// A held target is kept; contacts only choose a new one when none is held.
		if( target != null ) return;
		
		if( flag == WeaponFlag.Player)
		{			
			if( other.CompareTag( "Enemy" ) == true )
			{
				Entity ent = other.GetComponent<Collider>().GetComponent( typeof(Entity) ) as Entity;
				
				if( ent.CanTarget() == true )
				{
					// Player cats only take enemies to their right, with a positive x offset.
					if( ( other.GetComponent<Collider>().transform.position - myTransform.position).x > 0 )
						SetTarget( ent );
				}
			}
		}
		else if (flag == WeaponFlag.Enemy)
		{
			if( other.CompareTag( "Player" ) == true )
			{
				SetTarget( other.GetComponent<Collider>().GetComponent( typeof(Entity) ) as Entity );
			}
		}
	}
	
	public override void LaunchBaozi ()
	{
		if( mgClip.Length > 0 )
		{
			AudioManager AM = AudioManager.Instance();
			if( cat != null )
				if( cat.isCatPreview == false )
					AM.PlaySFX( mgClip[ Random.Range( 0, mgClip.Length ) ] );
		}
		
		if( cat != null && cat.isCatPreview == true )
		{
			// A preview cat always shoots at targetForPreview instead of a found target.
			target = targetForPreview;
		}
		
		if( target != null && target.alive && target.GetComponent<Collider>().enabled == true )
		{
			Vector3 targetPos = target.myTransform.position;
			
			float railY = 500;
			float tana = 0.3f;
			
			
			if( cat != null && cat.isCatPreview == true )
			{
				gun.transform.position = targetPos  + new Vector3( -200, 500, 0 );
			}
			else
			{
				// The gun sits on a horizontal rail at y = 500, set back 0.3 in x per unit of
				// height: a target at (1000, 100) puts it at (1000 - 400 * 0.3, 500) = (880, 500).
				gun.transform.position = new Vector3(targetPos.x - ( railY - targetPos.y ) * tana, railY, targetPos.z );
			}
			
          	
			if( freezeRotate == false )
			{
				Vector3 A = targetPos - gun.transform.position;
				
				// Vector3.Angle gives 0 to 180 degrees with no sign, so the side checks below
				// choose the sign.
				float angle =  Vector3.Angle( A, Vector3.up );
				
				if( flag == WeaponFlag.Player)
				{
					if( A.x > 0 )
					{
						originRotation = -angle;
					}
					else
					{
						target = null;
					}
				}
				
				
				if( flag == WeaponFlag.Enemy)
				{
					if( A.x > 0 )
					{
						target = null;
					}
					else
					{
						originRotation = angle;
					}
				}
			}
			
			Vector3 rot = gun.eulerAngles;
			rot.z = originRotation;
			gun.eulerAngles = rot;
		}
		
		// Also returns when the side check above cleared the target, so no projectile is spent.
		if( target == null ) return;
		
		for(int i = 0; i < bulletPool.Length ; i ++ )
		{
			if( bulletPool[i].alive == false )
			{
				
				bulletPool[i].flag = flag;
				// The player's damage factor is read on every launch, so a change takes effect on
				// the next shot; an enemy's baozi keeps its own damage.
				bulletPool[i].damage = damage * ( flag == WeaponFlag.Player ? PlayerController.Instance().damageFactor : 1 );
				bulletPool[i].speed = bulletSpeed;
				bulletPool[i].Reset (bulletTransform);			
				
				bulletPool[i].target = target.gameObject;
				
				break;
			}
		}
	}
	
	public override void OnDestroy ()
	{
		if(		System.Object.ReferenceEquals( bulletPool, null )
		   	) return;
		
		for( int i = 0 ; i < bulletPool.Length ; i ++ )
		{
			if( bulletPool[i].alive == true )
			{
				// Projectiles still in flight are flagged to remove themselves later; idle ones
				// are destroyed at once.
				bulletPool[i].toDestroy = true;
			}
			else
			{
				if( bulletPool[i] != null )
					GameObject.Destroy( bulletPool[i].gameObject );
			}
		}
	}
	
	public override void SetTarget ()
	{
		target = cat.target;
	}
	
	public override void LevelUp()
	{
		// Damage per baozi is DPS times the base interval: DPS 50 with a base interval of 0.2
		// gives 10.
		this.damage = GetDamage( cat.level );
		this.MGshootInterval = this.baseInterval;
		this.bullet = this.GetBulletPrefab( cat.level );
	}
	
	public override float GetDamage( int _level )
	{		
		WeaponManager WM = WeaponManager.Instance();

		float dps = WM.GetCatDps( WeaponType.MachineGun, _level );

		return dps * this.baseInterval;
	}


	public override float GetDPS ( int _level ) 
	{ 
		WeaponManager WM = WeaponManager.Instance();
		return WM.GetCatDps( WeaponType.MachineGun, _level );
	}

	public override float GetSpeed()
	{
		return 1f / this.baseInterval;
	}
	
	public override int GetRange ()
	{
		// Range is the trigger sphere's radius truncated to an int.
		return (int)(( GetComponent( typeof( SphereCollider ) ) as SphereCollider ).radius);
	}
	
	public override void PowerUp ()
	{
		this.MGshootIntervalFactor = 1f / 1.15f;
	}
	
	public override void PowerDown ()
	{
		this.MGshootIntervalFactor = 1;
	}

	public override void SetShootIntervalFactor( float _factor )
	{
		MGshootIntervalFactor = _factor;
	}
	
	GameObject GetBulletPrefab ( int _level )
	{
		// Levels 0 to 2, 3 to 5 and 6 to 9 map to the three prefabs; any other level falls back to
		// the first.
		if( _level >= 0 && _level < 3 )
		{
			return bulletObjs[ 0 ];
		}
		else if( _level >= 3 && _level < 6 )
		{
			return bulletObjs[ 1 ];
		}
		else if( _level >= 6 && _level < 10 )
		{
			return bulletObjs[ 2 ];
		}

		return bulletObjs[0];
	}
}
