/*
 * Runs a boss surrounded by rings of bomb enemies. Six inner bombs at radius 150 are parented to
 * the boss itself. Ten mid (225) and ten outer (300) bombs are parented to the rotating object and
 * kept in bombList, mid ring first. Update drives a string state machine: while throwing, it
 * refills one missing ring bomb per generateInterval and fires one bomb per fireInterval, and
 * after attackTimes shots it fires all the rest and relaunches the rings through the LaunchAction
 * coroutine. Once every inner bomb is gone, it shows its bar and enables its collider for a stun
 * window. That window ends on a timeout or after the boss takes a quarter of maxHP; the boss then
 * hides again, relaunches its inner bombs and rings, and waits for LaunchAction to resume
 * throwing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class EnemyBoss05 : Enemy {

	public GameObject bombPrefab;
	public GameObject tapBombPrefab;
	public GameObject innerBombPrefab;
	public GameObject core;
	public Rotate rotate;
	public GameObject eyeLight;

	public float fireInterval;
	public float generateInterval;
	public float allFireInterval;
	public float stunInterval;
	public float rotateSpeed;
	public int attackTimes = 12;
	
	private List<Enemy> bombList = new List<Enemy>();
	private List<Enemy> innerBombList = new List<Enemy>();
	/// <summary>
	/// One of ThrowingOuterBomb, GenerateBombs, GeneratingBombs, InnerBombDestroyed, Stun and
	/// Invisible.
	/// </summary>
	private string stage;
	private float fireToggle;
	private int fireTimes;

	private float generateToggle;
	private float allFireToggle;
	private float stunToggle;

	private int INNER_BOMB_NUM = 6;
	/// <summary>
	/// ReplenishBomb treats any bombList index below MID_BOMB_NUM as a mid-ring slot and the rest
	/// as outer-ring slots.
	/// </summary>
	private int MID_BOMB_NUM = 10;
	private int OUTER_BOMB_NUM = 10;

	private float INNER_RADIUS = 150;
	private float MID_RADIUS = 225;
	private float OUTER_RADIUS = 300;
	
	/// <summary>
	/// Damage taken during the current stun window; it is compared against a quarter of maxHP and
	/// reset when the window ends.
	/// </summary>
	private float tempHurt;

	/// <summary>
	/// Unlike the other boss classes here, this does not call base.LevelUp.
	/// </summary>
	public override void LevelUp (float _level)
	{		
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

		maxHP = baseHP * (1 + growHP * _level);
		originSpeed = baseSpeed * (1 + growSpeed * _level);
	}

	public override void Start ()
	{
		base.Start ();
		GenerateBombs();
		stage = "ThrowingOuterBomb";
		bar.Hide();
		// The boss cannot be hit until its inner bombs are gone.
		GetComponent<Collider>().enabled = false;
	}
	
	public override void Update ()
	{
		base.Update ();
		
		if (!EnemyManager.Instance().CheckDistance(ent.myTransform, 850))
		{
			if (!arrived)
			{
				StopPath();
				arrived = true;
			}
		}
		
		// Nothing below runs until the boss has stopped on its path.
		if (!arrived) return;
		if (!PlayerController.Instance().ent.alive) return;


		if (stage == "ThrowingOuterBomb")
		{
			// The inner-bomb check comes first, so losing the last inner bomb wins over losing the
			// ring bombs in the same frame.
			if (InnerBombsDestroyed()) {
				stage = "InnerBombDestroyed";
			} else if (OuterBombsDestroyed()) {
				stage = "GenerateBombs";
			} else {
				if (generateToggle < generateInterval)
				{
					generateToggle += TimerController.deltaTime;
				} else {
					generateToggle += TimerController.deltaTime;
					generateToggle -= generateInterval;
					ReplenishBomb();
				}

				if (fireToggle < fireInterval) {
					fireToggle += TimerController.deltaTime;
				} else {
					fireToggle += TimerController.deltaTime;
					fireToggle -= fireInterval;

					// With attackTimes 12, twelve single shots are fired; the next tick fires all
					// remaining bombs and regenerates the rings.
					if (fireTimes < attackTimes) {
						AttackAction();
						fireTimes ++;
					} else {
						AllFireAction();
						fireTimes = 0;
						stage = "GenerateBombs";
					}
				}
			}
		} else if (stage == "GenerateBombs"){
			// The coroutine first waits 1 second. Moving to GeneratingBombs keeps this branch from
			// starting it again on every frame.
			StartCoroutine(LaunchAction());
			stage = "GeneratingBombs";
			fireTimes = 0;
		} else if (stage == "GeneratingBombs"){
			if (InnerBombsDestroyed()) stage = "InnerBombDestroyed";
		} else if (stage == "InnerBombDestroyed")
		{
			AllFireAction();
			bar.Show();
			GetComponent<Collider>().enabled = true;
			stage = "Stun";
		} else if (stage == "Stun"){
			// The window ends on whichever comes first: stunInterval elapsing, or tempHurt
			// exceeding maxHP / 4 (250 for a maxHP of 1000).
			if (stunToggle < stunInterval && tempHurt <= maxHP / 4) 
			{
				stunToggle += TimerController.deltaTime;
			} else {
				bar.Hide();
				GetComponent<Collider>().enabled = false;
				stunToggle = 0;
				tempHurt = 0;
				StartCoroutine(LaunchInnerBombs(INNER_BOMB_NUM));
				StartCoroutine(LaunchAction());
				// Invisible does nothing; LaunchAction sets stage back to ThrowingOuterBomb about
				// 6 seconds later.
				stage = "Invisible";
			}
		} else if (stage == "Invisible"){

		}
	}

	public override void Hurt(float _damage, HurtType _type, WeaponType _weapon)
	{
		base.Hurt (_damage, _type, _weapon);
		float times = 1;
		// Damage counts double toward the stun threshold while the boss is freezing.
		if (freezing) times = 2; else times = 1;
		tempHurt += _damage * times;
	}
	
	void AttackAction()
	{
		// Fires one bomb per call. Scanning from the end, the first surviving bomb without a
		// StraightPath is detached from the rotating ring, given a StraightPath and has its tween
		// stopped.
		for (var i=bombList.Count-1; i >= 0; i--) {
			if (bombList[i] != null) {
				if (!bombList[i].gameObject.GetComponent(typeof(StraightPath))){
					bombList[i].transform.parent = EnemyManager.Instance().transform;
					bombList[i].gameObject.AddComponent(typeof(StraightPath));
					iTween.Stop(bombList[i].gameObject);
					break;
				}
			}
		}
		
	}
	
	void AllFireAction()
	{
		for (var i=0; i < bombList.Count; i++) {
			// Bombs already fired by AttackAction have their StraightPath and are left as they are.
			if (bombList[i] != null && !bombList[i].gameObject.GetComponent(typeof(StraightPath))) {
				bombList[i].transform.parent = EnemyManager.Instance().transform;
				bombList[i].gameObject.AddComponent(typeof(StraightPath));
				iTween.Stop(bombList[i].gameObject);
			}
		}
		core.GetComponent<Animation>().Play("BombCore_Attack");
	}

	IEnumerator LaunchAction()
	{
		yield return new WaitForSeconds(1);
		
		// The mid ring takes 10 × 0.25 = 2.5 seconds, so it fills indices 0 to 9 before the outer
		// ring starts at index 10, the order ReplenishBomb expects.
		bombList.Clear();
		TweenHelper.FadeTo(eyeLight.gameObject, 0.2f, 1);
		core.GetComponent<Animation>().Play("BombCore_Attack");
		StartCoroutine(LaunchBombs(MID_BOMB_NUM, MID_RADIUS));
		yield return new WaitForSeconds(2.5f);
		StartCoroutine(LaunchBombs(OUTER_BOMB_NUM, OUTER_RADIUS));
		yield return new WaitForSeconds(2.5f);
		// This assignment is unconditional, replacing whatever stage Update reached during these 6
		// seconds.
		stage = "ThrowingOuterBomb";
		rotate.speed = (int)rotateSpeed;
		rotate.speed = Mathf.Clamp(rotate.speed, 0, 500);
		core.GetComponent<Animation>().Play("BombCore_Idle");
		TweenHelper.FadeTo(eyeLight.gameObject, 0.2f, 0);
	}

	IEnumerator LaunchBombs(int _count, float radius)
	{
		int i;
		// Angles step by 360 / count, starting from (-radius, 0). In the mid ring, bomb 1 sits at
		// 36°: x = -225 × cos 36° ≈ -182 and y = 225 × sin 36° ≈ 132, local to the rotating
		// object.
		float deg = 360.0f / _count; 
		for (i = 0; i < _count; i++)
		{
			Vector3 pos = new Vector3();
			pos.x = (-radius) * Mathf.Cos(deg * i * Mathf.PI / 180);
			pos.y = radius * Mathf.Sin(deg * i * Mathf.PI / 180);
			bombList.Add(GenerateBombToPosition(pos));
			yield return new WaitForSeconds(0.25f);
		}
	}

	IEnumerator LaunchInnerBombs(int _count)
	{
		// After the 2.5-second wait, the list is cleared and all inner bombs are placed at once,
		// with no delay between them.
		yield return new WaitForSeconds(2.5f);
		
		float radius = INNER_RADIUS;
		int i;
		float deg = 360.0f / _count; 
		innerBombList.Clear();
		
		for (i = 0; i < _count; i++)
		{

			Vector3 pos = new Vector3();
			pos.x = (-radius) * Mathf.Cos(deg * i * Mathf.PI / 180);
			pos.y = radius * Mathf.Sin(deg * i * Mathf.PI / 180);
			innerBombList.Add(GenerateInnerBombToPosition(pos));
		}
	}

	/// <summary>
	/// Returns true on an empty list, and Unity's == null also counts destroyed bombs as gone.
	/// </summary>
	bool InnerBombsDestroyed()
	{
		int i;
		bool exist = false;
		for (i = 0; i < innerBombList.Count; i++)
		{
			if (innerBombList[i] != null)
				exist = true;
		}
		return !exist;
	}
	
	bool OuterBombsDestroyed()
	{
		int i;
		bool exist = false;
		for (i = 0; i < bombList.Count; i++)
		{
			if (bombList[i] != null)
				exist = true;
		}
		return !exist;
	}

	void ReplenishBomb()
	{
		// Rings that are entirely gone are rebuilt by the GenerateBombs stage, not here.
		if (OuterBombsDestroyed()) return;

		int i;
		int count;
		Vector3 pos = new Vector3();
		float deg;
		float radius;
		for (i = 0; i < bombList.Count; i++)
		{
			if (bombList[i] == null)
			{
				// Only the first empty slot is refilled per call. For an outer index the angle
				// wraps: index 13 gives 36 × 13 = 468°, the same as 108°, which is outer bomb 3.
				if (i < MID_BOMB_NUM) {
					radius = MID_RADIUS;
					deg = 360.0f / MID_BOMB_NUM;
				} else {
					radius = OUTER_RADIUS;
					deg = 360.0f / OUTER_BOMB_NUM;
				}
			
				pos.x = (-radius) * Mathf.Cos(deg * i * Mathf.PI / 180);
				pos.y = radius * Mathf.Sin(deg * i * Mathf.PI / 180);
				bombList[i] = GenerateBombToPosition(pos);

				break;
			}
		}
	}

	Enemy GenerateBombToPosition(Vector3 _localPos)
	{
		GameObject obj = (GameObject)Instantiate(bombPrefab, transform.position + new Vector3(0,0,Random.Range(-0.5f,0.5f)), Quaternion.identity);
		var enemy = obj.GetComponent(typeof(Enemy)) as Enemy;
		obj.transform.parent = rotate.transform;
		enemy.LevelUp(EnemyManager.Instance().difficulty);
		enemy.bar.Hide();
		if (enemy.icon != null){
			enemy.icon.gameObject.SetActive(false);
			enemy.boom_coin = null;
			enemy.coins = 0;
		}
		
		// Bombs spawn at the boss centre and slide to their ring position over 2 seconds.
		iTween.MoveTo(obj, iTween.Hash("islocal",true,"x", _localPos.x, "y", _localPos.y, "time", 2));
		
		return enemy;
	}
	
	Enemy GenerateInnerBombToPosition(Vector3 _localPos)
	{
		GameObject obj = (GameObject)Instantiate(innerBombPrefab, transform.position + new Vector3(0,0,Random.Range(-0.5f,0.5f)), Quaternion.identity);
		var enemy = obj.GetComponent(typeof(Enemy)) as Enemy;
		// Inner bombs follow the boss but not the ring rotation.
		obj.transform.parent = transform;
		enemy.LevelUp(EnemyManager.Instance().difficulty);
		enemy.bar.Hide();
		
		if (enemy.icon != null){
			enemy.icon.gameObject.SetActive(false);
			enemy.boom_coin = null;
			enemy.coins = 0;
		}
		
		iTween.MoveTo(obj, iTween.Hash("islocal",true,"x", _localPos.x, "y", _localPos.y, "time", 2));
		
		return enemy;
	}

	void GenerateBombs()
	{
		GenerateInnerBombs(INNER_BOMB_NUM, INNER_RADIUS);
		GenerateBombs(MID_BOMB_NUM, MID_RADIUS);
		GenerateBombs(OUTER_BOMB_NUM, OUTER_RADIUS);
	}
	
	void GenerateBombs(int _count, float radius)
	{
		int i;
		float deg = 360.0f / _count; 
		for (i = 0; i < _count; i++)
		{

			Vector3 pos = new Vector3();
			// Unlike LaunchBombs, this uses world positions and places each bomb instantly,
			// without a tween.
			pos.x = transform.position.x - radius * Mathf.Cos(deg * i * Mathf.PI / 180);
			pos.y = transform.position.y + radius * Mathf.Sin(deg * i * Mathf.PI / 180);
			pos.z = transform.position.z;
			bombList.Add(GenerateBomb(pos));
		}
	}

	void GenerateInnerBombs(int _count, float radius)
	{
		int i;
		float deg = 360.0f / _count; 
		for (i = 0; i < _count; i++)
		{
			
			Vector3 pos = new Vector3();
			pos.x = transform.position.x - radius * Mathf.Cos(deg * i * Mathf.PI / 180);
			pos.y = transform.position.y + radius * Mathf.Sin(deg * i * Mathf.PI / 180);
			pos.z = transform.position.z;
			innerBombList.Add(GenerateInnerBomb(pos));
		}
	}

	Enemy GenerateBomb(Vector3 _pos)
	{
		GameObject obj = (GameObject)Instantiate(bombPrefab, _pos +  new Vector3(0,0,Random.Range(-0.5f,0.5f)), Quaternion.identity);
		var enemy = obj.GetComponent(typeof(Enemy)) as Enemy;
		obj.transform.parent = rotate.transform;
		enemy.LevelUp(EnemyManager.Instance().difficulty);
		enemy.bar.Hide();
		if (enemy.icon != null){
			enemy.icon.gameObject.SetActive(false);
			enemy.boom_coin = null;
			enemy.coins = 0;
		}
		return enemy;
	}

	Enemy GenerateInnerBomb(Vector3 _pos)
	{
		GameObject obj = (GameObject)Instantiate(innerBombPrefab, _pos + new Vector3(0,0,Random.Range(-0.5f,0.5f)), Quaternion.identity);
		var enemy = obj.GetComponent(typeof(Enemy)) as Enemy;
		obj.transform.parent = transform;
		enemy.LevelUp(EnemyManager.Instance().difficulty);
		enemy.bar.Hide();
		
		if (enemy.icon != null){
			enemy.icon.gameObject.SetActive(false);
			enemy.boom_coin = null;
			enemy.coins = 0;
		}
		return enemy;
	}
}
