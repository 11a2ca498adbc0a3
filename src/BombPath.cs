/*
 * Makes the enemy fall straight down. Awake caches the components that Start then uses: Start
 * clears horizontal velocity and sets velocity.y to minus the enemy's speed. StopMove and
 * ResumeMove only toggle velocityOff and leave the velocity as it is, so resuming continues the
 * same fall.
 */
using UnityEngine;

/// <summary>
/// Drops straight down at the enemy's speed.
/// </summary>
[System.Serializable]
public class BombPath : CustomPath
{
	public override void Awake()
	{
		this.myTransform = transform;
		this.ent = GetComponent(typeof(Entity)) as Entity;
		this.enemy = GetComponent(typeof(Enemy)) as Enemy;
	}
	public override void Start()
	{
		this.ent.velocity.x = 0;
		this.ent.velocity.z = 0;
		this.ent.velocityOff = false;
		this.ent.velocity.y = -this.enemy.GetSpeed();
	}
	public override void Update()
	{
	}
	public override void StopMove()
	{
		this.ent.velocityOff = true;
	}
	public override void ResumeMove()
	{
		this.ent.velocityOff = false;
	}
}
