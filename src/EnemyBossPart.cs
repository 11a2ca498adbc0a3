/*
 * Runs a destructible boss part that disables its weapon when HP reaches 0 and comes back at full
 * HP after rebornInterval seconds. Update replaces the base loop and handles the hit flash, death
 * and rebirth itself.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBossPart : Enemy
{

	private float rebornToggle;
	public MissleLauncherController missleLauncher;
	public MachineGunController machineGun;
	public float rebornInterval = 10;
	public GameObject weaponObj;
	public BossPart part;
	public float baseMGDamage;
	public float baseMissleDamage;

	public override void Start ()
	{
		base.Start ();
		
		if (bar != null) 
			bar.transform.parent.gameObject.SetActive(true);
	}
	
	public override void LevelUp (float _level)
	{
		if (part == BossPart.MachineGun && machineGun != null){
			// Damage grows by 80% per level, so level 2 gives 2.6 times the base damage.
			machineGun.damage = baseMGDamage * (1.0f + _level * 0.8f);
		} else if (part == BossPart.Missile && missleLauncher != null){
			missleLauncher.damage = baseMissleDamage * (1.0f + _level * 0.8f);
		}
	}
	
	public override void Hurt (float _damage, HurtType _type, WeaponType _weapon)
	{
		// Hits are ignored while CheckDistance() returns true or while time is paused.
		if (CheckDistance()) return;
		if (Time.timeScale == 0) return;
		base.Hurt(_damage, _type, _weapon);
	}
	
	public override void Update ()
	{
		
		if (ent.alive){
			if(colorLerp > 0)
			{
				// The hit colour fades at 5 per second, and the colour is refreshed every frame
				// until it reaches 0.
				colorLerp -= TimerController.deltaTime * 5;
				if (colorLerp <= 0)
				{
					colorLerp = 0;
					UpdateColor();
				} else {
					UpdateColor();
				}
			}
			
			if (HP <= 0)
			{
				HP = 0;
				Explode();
				ent.alive = false;
				GetComponent<Collider>().enabled = false;
				weaponObj.SetActive(false);
				
				SetColor(Color.red);
				if (bar != null) 
					bar.transform.parent.gameObject.SetActive(false);
			}
		} else {
			// The countdown uses TimerController time and restarts from 0 after each rebirth.
			if (rebornToggle < rebornInterval)
			{
				rebornToggle += TimerController.deltaTime;
			} else {
				SetColor(Color.white);
				HP = maxHP;
				GetComponent<Collider>().enabled = true;
				weaponObj.SetActive(true);
				ent.alive = true;
				rebornToggle = 0;
				
				if (bar != null) 
				{
					bar.transform.parent.gameObject.SetActive(true);
					bar.SetValue(HP/maxHP);
				}
				
			}
		}
	} 
}
