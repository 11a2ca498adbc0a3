/*
 * Fires one reusable Beam at a target on a fixed interval. Update adds TimerController.deltaTime
 * and, once the scaled interval is reached while a target Transform is held, calls Fire, which
 * plays the halo and beam animations, sets the beam's damage and resets it. Targets come only from
 * OnTriggerStay, and the parameterless SetTarget does nothing. LevelUp takes damage from the
 * weapon manager's DPS and picks one of three animation sets by cat level.
 */
using UnityEngine;

[System.Serializable]
public class BeamGunController : WeaponController {

	
	//	weapon

	public Beam beam;
	
	public float shootToggle;
	public float shootInterval = 1;
	
	public Transform myTransform;
	
	public int damage = 50;
	
	public Entity ent;
	
	public WeaponFlag flag;
	
	public exSpriteAnimation beamHalo;
	public exSpriteAnimation beamAnimation;
	
	
	//	just for player cat
	public exSprite graphics;
	
	public CatController cat;

	public Transform target;

	public Animation beamGunAnimation;

	public float shootIntervalFactor = 1;
	public float damageFactor = 1;

	public int baseDamage;
	public float baseInterval;
	
	public AudioClip beamClip;
	
	public override void Awake()
	{
		beam.flag = flag;
		// This first value includes the player's damage factor; Fire and LevelUp set the beam's
		// damage from damage and damageFactor only.
		beam.damage = (int)( damage * damageFactor
		                    		* PlayerController.Instance().damageFactor );
		
		if( cat != null )
		{
			cat.levelUpFunc = LevelUp;
			cat.setTargetFunc = SetTarget;
			cat.powerUpFunc = PowerUp;
			cat.powerDownFunc = PowerDown;
			if( cat.isCatPreview ) SetLevel( 1 );
		}
	}
	
	public override void Start()
	{
		float factoredShootInterval = this.shootIntervalFactor * this.shootInterval;
		
		// Starting full lets the first shot fire as soon as a target appears.
		this.shootToggle = factoredShootInterval;
		
	}
	
	public override void SetLevel( int _level )
	{
		cat.level = _level;
		LevelUp();
	}
	
	// Update is called once per frame
	public override void  Update ()
	{
		float factoredShootInterval = this.shootIntervalFactor * this.shootInterval;
		
		if( shootToggle >= factoredShootInterval )
		{
			if( target != null )
			{
				// The overshoot past the interval carries into the next cycle.
				shootToggle += TimerController.deltaTime;
				shootToggle -= factoredShootInterval;
				
				this.Fire();
			}
		}
		
		else
		{
			shootToggle += TimerController.deltaTime;
		}
	}
	
	public override void  OnTriggerStay (  Collider other )
	{
		// Nothing in this class clears target, so the first one picked is kept.
		if( target != null ) return;
		
		if( flag == WeaponFlag.Player)
		{			
			if( other.CompareTag( "Enemy" ) == true )
			{
				Entity ent = other.GetComponent( typeof(Entity)) as Entity;
				if( ent != null)
					if( ent.CanTarget() == true )
						target = other.transform;
			}
		}
		else if (flag == WeaponFlag.Enemy)
		{
			if( other.CompareTag( "Player" ) == true )
			{
				target = other.GetComponent<Collider>().transform;
			}
		}
		
	}
	
	public override void Fire()
	{
		
		if( cat != null )
			if( cat.isCatPreview == false )
				AudioManager.Instance().PlaySFX( beamClip );
		
		beamHalo.PlayDefault();
		beamAnimation.PlayDefault();
		
		beam.damage = (int)( damage * damageFactor );
		beam.Reset();
		
		if( beamGunAnimation != null ) beamGunAnimation.Play();
	}
	
	public override void  SetTarget (){}
	
	public override void  LevelUp()
	{
		// DPS times the base interval, truncated: DPS 45 with a base interval of 1.5 gives 67.
		this.damage = (int)(WeaponManager.Instance().GetCatDps(WeaponType.BeamGun) * this.baseInterval);
		this.beam.damage = (int)(damage * damageFactor);
		this.shootInterval = this.baseInterval;

		// Level 2 and below use the first animation pair, 3 to 5 the second, and 6 and above the
		// third.
		if( cat.level <= 2 )
		{
			beamHalo.defaultAnimation = beamHalo.animations[0];
			beamAnimation.defaultAnimation = beamAnimation.animations[0];
		}
		
		else if( cat.level < 6 )
		{
			beamHalo.defaultAnimation = beamHalo.animations[1];
			beamAnimation.defaultAnimation = beamAnimation.animations[1];
		}
		
		if( cat.level >= 6 )
		{
			beamHalo.defaultAnimation = beamHalo.animations[2];
			beamAnimation.defaultAnimation = beamAnimation.animations[2];
		}
	}
	
	public override float GetDamage( int _level )
	{		
		WeaponManager WM = WeaponManager.Instance();
		
		return WM.GetCatDps( WeaponType.BeamGun, _level ) * this.baseInterval;
	}

	public override float GetDPS ( int _level ) 
	{ 
		WeaponManager WM = WeaponManager.Instance();
		return WM.GetCatDps( WeaponType.BeamGun, _level );
	}

	public override float GetSpeed()
	{
		return 1f / this.baseInterval;
	}
	
	public override int GetRange ()
	{
		return (int)(( GetComponent( typeof( SphereCollider ) ) as SphereCollider ).radius);
	}
	
	public override void RankUp (){}
	
	/// <summary>
	/// Doubles beam damage from the next Fire on.
	/// </summary>
	public override void PowerUp(){ damageFactor = 2f; }
	
	public override void PowerDown(){ damageFactor = 1f; }
}
