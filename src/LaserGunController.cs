/*
 * Continuous beam weapon that, while it holds a live target, draws a line and a sprite to it and
 * deals damage every frame scaled by deltaTime. OnTriggerStay picks the first targetable enemy (or
 * the player, for an enemy gun) and keeps it until that target's collider is disabled; SetTarget
 * lets the cat override the choice. toggle ramps from 0 toward 1 on a target, raising both the
 * beam's alpha and its damage, and drops back to 0 on any new target or lost target. LevelUp,
 * hooked to the cat, sets the damage range, beam width and line colour.
 */
using UnityEngine;

[System.Serializable]
public class LaserGunController : MonoBehaviour {
	public exSprite laser;
	public WeaponFlag flag;
	public float damage;
	public float maxDamage;
	public Entity ent;
	private float toggle = 0f;
	public float speed = 1;
	public CatController cat;
	public Enemy target;
	public PlayerController target0;
	public float baseMaxDamage = 1;
	public float baseSpeed = 0.3f;
	
	//Showing
	public exSprite graphics;
	public Transform myTransform;
	
	public GameObject idleObj;
	public GameObject fightObj;
	
	public exSpriteAnimation idleAnimation;
	
	public float damageFactor = 1;
	public float speedFactor = 1;
	
	public AudioClip laserClip;
	public GameObject hit;
	
	public LineRenderer laserRainbow;
	public LineRenderer laserRed;
	public LineRenderer laserBlue;
	private LineRenderer line;
	private float minDamage;
	/// <summary>
	/// Width of the damage ramp: player damage climbs from maxDamage minus this value up to
	/// maxDamage.
	/// </summary>
	private float DAMAGE_SPACE = 20;
	
	
	public virtual void Awake()
	{
		//Executed immediately after instantiate
		
		// The red line until LevelUp picks one by level; a weapon without a cat keeps it.
		line = laserRed;
		
		//Assign callbacks to cat.
		if(cat!=null){
			cat.levelUpFunc += LevelUp;
			cat.setTargetFunc += SetTarget;
			cat.powerUpFunc += PowerUp;
			cat.powerDownFunc += PowerDown;
			
			
			if(cat.isCatPreview)
				SetLevel(1);
			
		}
		
		// idleObj and idleAnimation are used without a check, so they must be set together with
		// fightObj.
		if(fightObj!=null){
			fightObj.SetActive(false);
			idleObj.SetActive(true);
			idleAnimation.Play("LaserCatAnimation");
		}
	}
	
	public virtual void SetLevel(int _level)
	{
		cat.level = _level;
		LevelUp();
	}
	
	public virtual void Update () {
		
		if(flag == WeaponFlag.Player){
			if(target!=null && target.ent.alive && target.GetComponent<Collider>().enabled){
				// The ramp stops once toggle reaches 1, but a single step can push it slightly
				// past 1, and damage follows it.
				if(toggle < 1){
					toggle += TimerController.deltaTime * speed * speedFactor;
					float alpha = toggle * 0.9f;
					Color color = laser.color;
					color.a = alpha;
					laser.color = color;
				}
				LaserToTarget(target.transform);
				// Damage per second grows linearly with toggle: with maxDamage 100, minDamage is
				// 80, so halfway (toggle 0.5) gives 90, then times damageFactor.
				damage = (minDamage + DAMAGE_SPACE * toggle) * damageFactor;
				// Multiplying by deltaTime makes the value above a rate per second of
				// TimerController time.
				target.Hurt(damage * TimerController.deltaTime * PlayerController.Instance().damageFactor, HurtType.Beam, WeaponType.LaserGun);
				if(!fightObj.activeInHierarchy){
					fightObj.SetActive(true);
					idleObj.SetActive(false);
				}
				
				line.gameObject.SetActive(true);
				
			}else{
				// Losing the target (dead, collider off or destroyed) resets the ramp, so the
				// next target starts from minDamage again.
				toggle = 0;
				float alpha = toggle;
				Color color = laser.color;
				color.a = alpha;
				laser.color = color;
				hit.gameObject.SetActive(false);
				line.gameObject.SetActive(false);
				if(!idleObj.activeInHierarchy){
					if(!idleAnimation.IsPlaying("LaserCatAnimation"))
						idleAnimation.Play("LaserCatAnimation");
					fightObj.SetActive(false);
					idleObj.SetActive(true);
				}
			}
		}
		else if (flag == WeaponFlag.Enemy)
		if(target0!=null){
			if(toggle < 1){
				toggle += TimerController.deltaTime * speed;
				float alpha = toggle;
				Color color = laser.color;
				color.a = alpha;
				laser.color = color;
			}
			LaserToTarget(target0.myTransform);
			damage = maxDamage*toggle;
			target0.Hurt(damage*TimerController.deltaTime, HurtType.Beam);
		}else{
			toggle = 0;
			float alpha = toggle;
			Color color = laser.color;
			color.a = alpha;
			laser.color = color;
		}
	}

	public virtual void LaserToTarget(Transform _target)
	{
		// Random x and y offsets in [0,1] jitter the impact point every frame, and the point is
		// also shifted by -1 on z.
		Vector3 _hitPos = _target.position + new Vector3(Random.value, Random.value, -1);

		Vector3 direction = _hitPos - myTransform.position;
		hit.gameObject.SetActive(true);
		hit.transform.position = _hitPos;
		// Vector3.Angle is unsigned (0 to 180), so the sign comes from direction.x to turn the
		// sprite left or right.
		float angle = Vector3.Angle( direction ,Vector3.up );
		line.SetPosition( 0 , laser.transform.position );
		line.SetPosition( 1 , _hitPos );
		if(direction.x > 0)	
			laser.transform.eulerAngles = new Vector3(laser.transform.eulerAngles.x, laser.transform.eulerAngles.y, -angle);
		else
			laser.transform.eulerAngles = new Vector3(laser.transform.eulerAngles.x, laser.transform.eulerAngles.y, angle);
		// The sprite's height stretches to 0.48 of the distance, so a target 10 units away gives
		// 4.8.
		float length = direction.magnitude*0.48f;
		laser.scale = new Vector2(laser.scale.x, length );
	}
	
	public virtual void LevelUp()
	{
		//max damage
		WeaponManager wm = WeaponManager.Instance();
		maxDamage = wm.GetCatDps(WeaponType.LaserGun);
		// Without a LevelUp call, minDamage stays 0.
		minDamage = maxDamage - DAMAGE_SPACE;
		// Beam width grows by 2 per level and caps at 10: level 0 gives 2, and level 4 or higher
		// gives 10.
		float value = (cat.level + 1) * 2;
		float _width = Mathf.Clamp(value , 0, 10);
		laser.scale = new Vector2(_width, laser.scale.y);
		// Levels 0 to 2 use red, levels 3 to 5 use blue, and level 6 and up use rainbow.
		if(cat.level <= 2)
			line = laserRed;
		else if(cat.level < 6)
			line = laserBlue;
		
		if(cat.level >= 6)
			line = laserRainbow;
		

	}
	
	public virtual float GetDPS(int _level)
	{
		WeaponManager wm = WeaponManager.Instance();
		return wm.GetCatDps(WeaponType.LaserGun, _level);
	}
	
	public virtual int GetRange()
	{
		return (int)(GetComponent(typeof(SphereCollider)) as SphereCollider).radius;
	}
	
	public virtual void RankUp()
	{
		
	}
	
	/// <summary>
	/// Replaces the current target with the cat's and restarts the ramp. cat.target must carry an
	/// Enemy component, or target becomes null.
	/// </summary>
	public virtual void SetTarget()
	{
		toggle = 0;
		target = cat.target.gameObject.GetComponent(typeof(Enemy)) as Enemy;
	}
	
	public virtual void OnTriggerStay(Collider other)
	{
		if(flag == WeaponFlag.Player)
		{
			if(other.GetComponent<Collider>().CompareTag("Enemy")){
				// The current target keeps the beam while its collider stays enabled; once that
				// collider is disabled, another enemy can take over.
				if(target!=null)
					if(target.GetComponent<Collider>().enabled) return;
				// Only an enemy that can be targeted resets the ramp and plays the sound.
				if(((Entity)other.GetComponent<Collider>().GetComponent(typeof(Entity))).CanTarget()){
					toggle = 0;
					target = other.GetComponent<Collider>().GetComponent(typeof(Enemy)) as Enemy;
					
					if(cat!=null && !cat.isCatPreview)
						AudioManager.Instance().PlaySFX(laserClip);
				}
			}
		}
		else if(flag == WeaponFlag.Enemy){
			
			if(target0!=null)
				if(target0.GetComponent<Collider>().enabled) return;
			if(other.GetComponent<Collider>().CompareTag("Player"))
			{
				toggle = 0;
				target0 = other.GetComponent<Collider>().GetComponent(typeof(PlayerController)) as PlayerController;
			}
		}
	}
	
	public virtual void PowerUp()
	{
		// A power-up speeds the ramp by 1.2 and leaves damage unchanged.
		damageFactor = 1;
		speedFactor = 1.2f;
	}
	
	public virtual void PowerDown()
	{
		damageFactor = 1;
		speedFactor = 1;
	}
}
