/*
 * Builds enemies, enemy guns, a mine, a boss part and bosses 03, 04 and 05 by hand, then steps
 * EngineHost to check their movement, firing, timing and damage rules. Every test gets an
 * EnemyManager, a ScoreManager, an AudioManager with its own AudioSource, and the player's Ship at
 * (−600, 0). Enemies are made inactive under the manager so their fields can be filled in before
 * they wake. Prefabs that game code loads by path are registered as resources first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Enemy paths, enemy weapons, mine, boss part, bosses 03/04/05, inner bomb; plus combat rules.
public class CombatTests
{
	/// <summary>
	/// 0.125 is 1/8 and exact in binary, so eight steps add up to exactly 1.0 and Boss05's timers
	/// fall on a step; 0.1 is not exact, so ten such steps do not sum to exactly 1.0.
	/// </summary>
	const float DT = 0.1f, B = 0.125f;   // B: exact steps for Boss05's timers
	EnemyManager manager;
	ScoreManager score;
	PlayerController player;
	Ship ship;

	public CombatTests()
	{
		EngineHost.Reset();
		manager = new GameObject("EnemyManager").AddComponent<EnemyManager>();
		score = new GameObject("Score").AddComponent<ScoreManager>();
		GameObject audio = new GameObject("Audio");
		audio.AddComponent<AudioManager>().sfxSource = audio.AddComponent<AudioSource>();
		GameObject p = new GameObject("Player");
		p.tag = "Player";
		// The 100 by 100 box spans x −650 to −550 and y −50 to 50. Guns at the origin have the
		// ship to their left, and bullets should end at its edge, x −650.
		p.transform.position = new Vector3(-600, 0, 0);
		p.AddComponent<Entity>();
		p.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		ship = p.AddComponent<Ship>();
		player = p.AddComponent<PlayerController>();
		player.ship = ship;
	}

	// ---- building blocks, as the inspector would set them ----

	static GameObject Child(string name, Transform parent, bool asset = false)
	{
		GameObject g = asset ? EngineHost.CreatePrefab(name) : new GameObject(name);
		g.transform.parent = parent;
		// The parent setter keeps the world position, so the local position is zeroed afterwards
		// to put every child exactly on its parent.
		g.transform.localPosition = Vector3.zero;
		return g;
	}

	// An enemy under the manager, left inactive so fields can be set before Awake; Go() activates it.
	T MakeEnemy<T>(Vector3 pos, float maxHP = 100) where T : Enemy
	{
		GameObject g = new GameObject(typeof(T).Name);
		g.SetActive(false);
		g.transform.parent = manager.transform;
		// The parent is set first, then the position; the position setter converts through the
		// manager's transform, so the enemy lands at pos in world space wherever the manager is.
		g.transform.position = pos;
		return Equip<T>(g, maxHP);
	}

	static T Equip<T>(GameObject g, float maxHP) where T : Enemy
	{
		g.tag = "Enemy";
		g.AddComponent<Entity>();
		g.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		T e = g.AddComponent<T>();
		e.maxHP = maxHP;
		return e;
	}

	// Bar under a bar root, as Enemy.bar.transform.parent expects.
	static EnemyHPBar Bar(Enemy e, bool asset = false)
	{
		// With asset set, both objects are prefabs, so a prefab enemy carries its bar into every
		// copy; the bar root is what the boss-part test sees switched off and on.
		GameObject root = Child("barRoot", e.transform, asset);
		return e.bar = Child("bar", root.transform, asset).AddComponent<EnemyHPBar>();
	}

	static GameObject EnemyPrefab<T>(EnemyType type, string path = null) where T : Enemy
	{
		GameObject g = EngineHost.CreatePrefab(type.ToString());
		T e = Equip<T>(g, 100);
		e.type = type;
		Bar(e, true);
		// Registering under a path lets game code that loads by path, such as Boss03's snowmen or
		// Boss04's missiles, get this prefab.
		if (path != null) EngineHost.RegisterResource(path, g);
		return g;
	}

	static void Go(Component c) { c.gameObject.SetActive(true); }

	static Enemy[] Enemies(EnemyType type)
	{
		// Matches on the type field, not the C# class: EnemyPrefab sets that field, while
		// MakeEnemy leaves it unless the test sets it.
		return Object.FindObjectsOfType(typeof(Enemy)).Cast<Enemy>().Where(e => e.type == type).ToArray();
	}

	static void NoExceptions()
	{
		Assert.DoesNotContain(EngineHost.Logs, l => l.type == LogType.Exception);
	}

	// ---- jobs: enemy paths ----

	[Fact]
	public void CustomPathFollowsItsLineFromSpawnFasterOffScreenThenEscapes()
	{
		CollisionLine line = new GameObject("line").AddComponent<CollisionLine>();
		// The nodes run 100 left and then 100 up, 200 in all, and are followed relative to where
		// each enemy spawns.
		line.nodes.AddRange(new[] { Vector3.zero, new Vector3(-100, 0, 0), new Vector3(-100, 100, 0) });
		Enemy near = MakeEnemy<Enemy>(new Vector3(500, 0, 0));
		Enemy far = MakeEnemy<Enemy>(new Vector3(2000, 0, 0));
		foreach (Enemy e in new[] { near, far })
		{
			e.originSpeed = 60;
			e.gameObject.AddComponent<CustomPath>().path = line;
			Go(e);
		}
		score.chain = 3;

		// At speed 60, one 0.1 s step moves near 6 units, to 494.
		EngineHost.Step(DT);
		Assert.Equal(494f, near.transform.position.x, 3);
		Assert.Equal(1940f, far.transform.position.x, 3);   // beyond the screen edge: 10 times faster

		EngineHost.Run(1.9f, DT);   // 120 of 200 along the line
		// After 2 s in all, the enemy has gone 120 units along the line: the 100-unit left leg
		// takes x to 400 and the remaining 20 take y up to 20.
		Assert.Equal(400f, near.transform.position.x, 3);
		Assert.Equal(20f, near.transform.position.y, 3);

		EngineHost.Run(2f, DT);
		// Two more seconds finish both lines. Each escaped enemy is removed and counted in
		// enemyRun, and escaping resets score.chain from 3 to 0 without adding score.
		Assert.True(near == null && far == null);
		Assert.Equal(2, MissionManager.Instance().enemyRun);
		Assert.Equal(0, score.chain);
		Assert.Equal(0, score.score);
		NoExceptions();
	}

	[Fact]
	public void FleetPathsApproachStopAtAssaultDistanceDiveAtTheShipAndMoveOn()
	{
		Enemy fleet = MakeEnemy<Enemy>(new Vector3(500, 200, 0));
		Enemy fleet2 = MakeEnemy<Enemy>(new Vector3(410, -200, 0));
		fleet.gameObject.AddComponent<FleetPath>();
		fleet2.gameObject.AddComponent<FleetPath2>();
		Go(fleet); Go(fleet2);

		EngineHost.Run(1f, DT);
		float x = fleet.transform.position.x, x2 = fleet2.transform.position.x;
		Assert.InRange(x, 350f, 400f);
		Assert.InRange(x2, 390f, 400f);
		// fleet has stopped at its assault distance, so its velocity is exactly zero while it
		// waits.
		Assert.Equal(Vector3.zero, fleet.ent.velocity);
		EngineHost.Run(0.3f, DT);
		Assert.Equal(x, fleet.transform.position.x, 3);   // waiting before the dive

		EngineHost.Run(1f, DT);
		Enemy[] both = { fleet, fleet2 };
		Assert.All(both, e => Assert.NotNull(e.GetComponent<iTween>()));
		Vector3?[] reached = new Vector3?[2];
		// Up to 40 steps, or 4 s: each enemy's position is taken on the first step its iTween
		// component is gone. The iTween stub applies its exact target on the final frame before
		// removing itself, so both positions must match the ship to two decimals.
		for (int i = 0; i < 40 && (reached[0] == null || reached[1] == null); i++)
		{
			EngineHost.Step(DT);
			for (int k = 0; k < 2; k++)
				if (reached[k] == null && both[k].GetComponent<iTween>() == null) reached[k] = both[k].transform.position;
		}
		Assert.All(reached, r => Assert.Equal(0f, (r.Value - ship.transform.position).magnitude, 2));
		x = fleet.transform.position.x;
		EngineHost.Run(1f, DT);
		Assert.InRange(x - fleet.transform.position.x, 16f, 18.5f);   // moving on at FLEET_SPEED
	}

	[Fact]
	public void SinStraightAndUpDownPathsMoveAsWritten()
	{
		Enemy straight = MakeEnemy<Enemy>(new Vector3(500, 0, 0));
		Enemy farStraight = MakeEnemy<Enemy>(new Vector3(2000, 0, 0));
		Enemy sin = MakeEnemy<Enemy>(new Vector3(500, 300, 0));
		Enemy upDown = MakeEnemy<Enemy>(new Vector3(300, -300, 0));
		straight.gameObject.AddComponent<StraightPath>();
		farStraight.gameObject.AddComponent<StraightPath>();
		sin.gameObject.AddComponent<SinPath>();
		upDown.gameObject.AddComponent<UpDownPath>();
		foreach (Enemy e in new[] { straight, farStraight, sin, upDown }) Go(e);

		// One second at 100 a second takes straight and sin from 500 to 400, while farStraight,
		// off screen, runs at −1000. The sin and up-down velocities are checked against each
		// path's own randomOffset and the current Time.time, with amplitudes 0.5 × 100 and 0.2 ×
		// 100.
		EngineHost.Run(1f, DT);
		Assert.Equal(400f, straight.transform.position.x, 2);
		Assert.Equal(0f, straight.transform.position.y, 3);
		Assert.Equal(-1000f, farStraight.ent.velocity.x, 2);
		Assert.Equal(400f, sin.transform.position.x, 2);
		Assert.Equal(0.5f * Mathf.Sin(sin.GetComponent<SinPath>().randomOffset + Time.time) * 100, sin.ent.velocity.y, 3);
		Assert.Equal(300f, upDown.transform.position.x, 3);
		Assert.Equal(0.2f * Mathf.Sin(upDown.GetComponent<UpDownPath>().randomOffset + Time.time) * 100, upDown.ent.velocity.y, 3);
		Assert.NotEqual(-300f, upDown.transform.position.y);

		// After StopMove the y position must stay exactly where it was through half a second.
		upDown.GetComponent<UpDownPath>().StopMove();
		float y = upDown.transform.position.y;
		EngineHost.Run(0.5f, DT);
		Assert.Equal(y, upDown.transform.position.y);
	}

	[Fact]
	public void StopMoveResumeMoveAndSetNextPathSwapsWhenTheLineEnds()
	{
		CollisionLine line = new GameObject("line").AddComponent<CollisionLine>();
		line.nodes.AddRange(new[] { Vector3.zero, new Vector3(-30, 0, 0) });
		Enemy e = MakeEnemy<Enemy>(new Vector3(500, 0, 0));
		CustomPath path = e.gameObject.AddComponent<CustomPath>();
		path.path = line;
		Go(e);
		// The first 0.1 s step moves e 10 units, to 490, and StopMove then holds it there for a
		// whole second.
		EngineHost.Step(DT);
		path.StopMove();
		EngineHost.Run(1f, DT);
		Assert.Equal(490f, e.transform.position.x, 3);
		path.ResumeMove();
		path.SetNextPath("StraightPath");
		// The line is 30 long and 10 of it is done, so the remaining 20 take 0.2 s; the CustomPath
		// then removes itself and a StraightPath takes its place.
		EngineHost.Run(0.3f, DT);

		Assert.True(path == null);
		StraightPath next = e.GetComponent<StraightPath>();
		Assert.NotNull(next);
		Assert.InRange(e.transform.position.z, -1f, 0f);
		float x = e.transform.position.x;
		next.StopMove();
		EngineHost.Run(0.5f, DT);
		Assert.Equal(x, e.transform.position.x, 3);
		next.ResumeMove();
		EngineHost.Run(1f, DT);
		// The straight path moves 100 a second, so one second after resuming x has dropped by 100
		// from where it stopped, and enemyRun stays 0.
		Assert.Equal(x - 100f, e.transform.position.x, 1);
		Assert.NotNull(e);   // swapped, not escaped
		Assert.Equal(0, MissionManager.Instance().enemyRun);
	}

	// ---- jobs: enemy weapons, mine ----

	GameObject ShotPrefab<T>() where T : Component
	{
		GameObject g = EngineHost.CreatePrefab(typeof(T).Name);
		// Only the missile prefab gets an Entity; the tests later read missiles through
		// m.ent.alive and bullets through Bullet's own alive.
		if (typeof(T) == typeof(Missle)) g.AddComponent<Entity>();
		g.AddComponent<T>();
		return g;
	}

	[Fact]
	public void EnemyMachineGunShootsThePlayerInRangeToItsLeft()
	{
		EnemyMachineGun gun = new GameObject("gun").AddComponent<EnemyMachineGun>();
		gun.bulletObj = ShotPrefab<Bullet>();
		// behind, at x −1000, has the ship at −600 to its right, so it must add nothing to the
		// damage.
		EnemyMachineGun behind = new GameObject("behind").AddComponent<EnemyMachineGun>();
		behind.transform.position = new Vector3(-1000, 0, 0);
		behind.bulletObj = gun.bulletObj;

		EngineHost.Run(1f, 1 / 60f);
		Assert.InRange(ship.HP, 150f, 190f);   // 5 per bullet
		Assert.Equal(0f, ship.HP % 5);
		// No bullet is found beyond x −650, the ship box's left edge.
		Assert.DoesNotContain(Object.FindObjectsOfType(typeof(Bullet)).Cast<Bullet>(), b => b.transform.position.x < -650);

		gun.SetInterval(1 / 60f);   // faster than the pool of five comes back
		EngineHost.Run(0.15f, 1 / 60f);
		// Firing every frame outruns a pool of five, so exactly five bullets are alive, and the
		// extra shots must cause no exception.
		Assert.Equal(5, Object.FindObjectsOfType(typeof(Bullet)).Cast<Bullet>().Count(b => b.alive));
		NoExceptions();
	}

	[Fact]
	public void EnemyMissileLauncherShootsThePlayerInRange()
	{
		EnemyMissileLauncher launcher = new GameObject("launcher").AddComponent<EnemyMissileLauncher>();
		launcher.bulletObj = ShotPrefab<Missle>();
		launcher.missileLaunchClip = new AudioClip();

		EngineHost.Run(0.9f, 0.05f);
		// A missile fired at 1 s needs 0.75 s for its flight, so its hit comes at about 1.75 s,
		// inside the next run.
		Assert.Equal(200f, ship.HP);
		EngineHost.Run(1.0f, 0.05f);   // fired at 1 s, 600 units at 800/s
		Assert.Equal(195f, ship.HP);
		Assert.Single(AudioManager.Instance().sfxSource.played);

		launcher.SetInterval(0.05f);   // a pool of two: the third shot is skipped
		EngineHost.Run(0.15f, 0.05f);
		Assert.Equal(2, Object.FindObjectsOfType(typeof(Missle)).Cast<Missle>().Count(m => m.ent.alive));
		// Three sounds in all are the first shot plus two launches, so the skipped third shot
		// plays no sound.
		Assert.Equal(3, AudioManager.Instance().sfxSource.played.Count);
		NoExceptions();
	}

	[Fact]
	public void MineExplosionHurtsEachEnemyOnceAndEnds()
	{
		GameObject mine = new GameObject("mine");
		mine.SetActive(false);
		MineExplosion explosion = mine.AddComponent<MineExplosion>();
		explosion.col = mine.AddComponent<SphereCollider>();
		// The collider starts at radius 0 and the explosion lasts 0.5 s. a at 100 and b at 200
		// must each lose 200 exactly once, while away at 400 stays untouched.
		explosion.col.radius = 0;
		explosion.duration = 0.5f;
		Enemy a = MakeEnemy<Enemy>(new Vector3(100, 0, 0), 1000);
		Enemy b = MakeEnemy<Enemy>(new Vector3(0, 200, 0), 1000);
		Enemy away = MakeEnemy<Enemy>(new Vector3(400, 0, 0), 1000);
		foreach (Enemy e in new[] { a, b, away }) Go(e);
		mine.SetActive(true);

		EngineHost.Run(0.45f, 0.05f);
		Assert.Equal(800f, a.HP);
		Assert.Equal(800f, b.HP);
		Assert.Equal(1000f, away.HP);
		EngineHost.Run(0.2f, 0.05f);
		// By 0.65 s the mine object is gone and a has taken nothing more.
		Assert.True(mine == null);
		Assert.Equal(800f, a.HP);
	}

	// ---- jobs: boss part and bosses ----

	[Fact]
	public void BossPartLevelsItsWeaponIgnoresHitsOffScreenOrPausedExplodesAndIsReborn()
	{
		EnemyBossPart part = MakeEnemy<EnemyBossPart>(new Vector3(500, 0, 0));
		part.part = BossPart.MachineGun;
		part.rebornInterval = 2;
		part.baseMGDamage = 10;
		part.explosion = EngineHost.CreatePrefab("boom");
		part.weaponObj = Child("weapon", part.transform);
		part.machineGun = part.weaponObj.AddComponent<MachineGunController>();
		part.machineGun.flag = WeaponFlag.Enemy;
		part.machineGun.bulletPoolSize = 0;
		EnemyHPBar bar = Bar(part);
		part.LevelUp(1);
		// LevelUp(1) turns a baseMGDamage of 10 into a gun damage of 18.
		Assert.Equal(18f, part.machineGun.damage, 3);
		Go(part);
		EngineHost.Step(DT);

		part.Hurt(50, HurtType.Normal, WeaponType.MachineGun);
		Assert.Equal(50f, part.HP);
		Assert.Equal(0.5f, bar.value, 3);
		// A hit while time is paused (timeScale 0) and a hit while the part is off screen at x
		// 2000 are both ignored, and score.damage counts only the 50 that landed. timeScale is
		// restored at once so that later steps run.
		Time.timeScale = 0;
		part.Hurt(20, HurtType.Normal, WeaponType.MachineGun);
		Time.timeScale = 1;
		part.transform.position = new Vector3(2000, 0, 0);
		part.Hurt(20, HurtType.Normal, WeaponType.MachineGun);
		part.transform.position = new Vector3(500, 0, 0);
		Assert.Equal(50f, part.HP);
		Assert.Equal(50f, score.damage);

		// 60 against the 50 remaining kills the part. After a step it is not alive, its collider,
		// weapon and bar root are off, and one explosion copy exists, yet the object itself
		// remains.
		part.Hurt(60, HurtType.Normal, WeaponType.MachineGun);
		EngineHost.Step(DT);
		Assert.False(part.ent.alive);
		Assert.False(part.GetComponent<Collider>().enabled);
		Assert.False(part.weaponObj.activeSelf);
		Assert.False(bar.transform.parent.gameObject.activeSelf);
		Assert.Single(Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>(), t => t.name == "boom(Clone)");
		Assert.True(part != null);   // not removed

		// rebornInterval is 2, so by 2.5 s the part is back at its full 100 HP with everything
		// switched on again.
		EngineHost.Run(2.5f, DT);
		Assert.True(part.ent.alive);
		Assert.Equal(100f, part.HP);
		Assert.True(part.GetComponent<Collider>().enabled && part.weaponObj.activeSelf);
		Assert.True(bar.transform.parent.gameObject.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void Boss03FunnelStageThenBeamStageAfterFoot2WithSnowmenAndDropBombs()
	{
		EnemyPrefab<Enemy>(EnemyType.EnemySnowman, "Enemy/EnemySnowman");
		GameObject bombPrefab = EngineHost.CreatePrefab("DropBomb");
		bombPrefab.AddComponent<DropBomb>().speed = 10;
		EngineHost.RegisterResource("Enemy/DropBomb", bombPrefab);
		InputManager input = new GameObject("Input").AddComponent<InputManager>();
		EquipSlot slot = new GameObject("slot").AddComponent<EquipSlot>();
		// A single EquipSlot is enough, and the drop bomb must take that slot's transform as its
		// target.
		input.catSlots = new[] { slot };

		EnemyBoss03 boss = MakeEnemy<EnemyBoss03>(new Vector3(800, 0, 0), 6000);
		boss.type = EnemyType.EnemyBoss03;
		Transform t = boss.transform;
		boss.explosion = EngineHost.CreatePrefab("boom");
		boss.positronGun = Child("positron", t).AddComponent<EnemyPositronGunController>();
		boss.funnel = Child("funnel", t).AddComponent<FunnelController>();
		boss.funnel.flag = WeaponFlag.Enemy;
		boss.funnel.fangPoolSize = 0;
		boss.machineGun = Child("mg", t).AddComponent<MachineGunController>();
		boss.machineGun.flag = WeaponFlag.Enemy;
		boss.machineGun.bulletPoolSize = 0;
		boss.beamGun = new BeamGunController[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject g = Child("beam" + i, t);
			boss.beamGun[i] = g.AddComponent<BeamGunController>();
			boss.beamGun[i].flag = WeaponFlag.Enemy;
			boss.beamGun[i].beam = g.AddComponent<Beam>();
		}
		boss.foot1 = Child("foot1", t);
		boss.foot2 = Child("foot2", t);
		boss.lightning = Child("lightning", t).AddComponent<ParticleEmitter>();
		boss.lightning.emit = false;
		boss.dropBombPosition = t;
		Go(boss);

		EngineHost.Step(DT);
		Assert.True(boss.funnel.gameObject.activeSelf && boss.machineGun.gameObject.activeSelf);
		Assert.False(boss.beamGun[0].gameObject.activeSelf);
		boss.LevelUp(2);
		Assert.Equal(240, boss.beamGun[1].damage);   // growDamage 0.1, not growSpeed 0.05
		Assert.Equal(6000f * 2, boss.maxHP);

		// Setting HP to 40% of 12000, 4800, starts the second stage on the next step: lightning
		// emits and one explosion copy appears.
		boss.HP = 0.4f * boss.maxHP;
		EngineHost.Step(DT);
		Assert.True(boss.lightning.emit);
		Assert.Single(Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>(), x => x.name == "boom(Clone)");

		EngineHost.Run(4.3f, DT);   // t = 4.5
		// By 4.5 s a DropBomb exists, aimed at the slot, and no snowman has come yet; by 6.5 s one
		// has, on a StraightPath, while the beams still wait for foot2.
		DropBomb bomb = (DropBomb)Object.FindObjectOfType(typeof(DropBomb));
		Assert.Equal(slot.transform, bomb.target);
		Assert.Empty(Enemies(EnemyType.EnemySnowman));
		EngineHost.Run(2f, DT);     // t = 6.5
		Assert.Single(Enemies(EnemyType.EnemySnowman));
		Assert.NotNull(Enemies(EnemyType.EnemySnowman)[0].GetComponent<StraightPath>());
		Assert.False(boss.beamGun[0].gameObject.activeSelf);   // foot2 starts 2 s late
		EngineHost.Run(1f, DT);     // t = 7.5
		Assert.True(boss.beamGun[0].gameObject.activeSelf && boss.beamGun[1].gameObject.activeSelf);
		Assert.False(boss.funnel.gameObject.activeSelf || boss.machineGun.gameObject.activeSelf);
		// foot2 must have turned to 180 degrees about z by 7.5 s.
		Assert.Equal(180f, boss.foot2.transform.eulerAngles.z, 2);
		NoExceptions();
	}

	[Fact]
	public void Boss04SpawnsMissilesFromItsMouthAndStopsOnArrival()
	{
		EnemyPrefab<Enemy>(EnemyType.EnemyMissile2, "Enemy/EnemyMissile2");
		EnemyBoss04 boss = MakeEnemy<EnemyBoss04>(new Vector3(1000, 0, 0));
		boss.positronGun = Child("positron", boss.transform).AddComponent<EnemyPositronGunController>();
		boss.mouth = Child("mouth", boss.transform);
		boss.gameObject.AddComponent<StraightPath>();
		Go(boss);

		// Moving in on a StraightPath, the boss reaches x 840 to 850 within 2 s, sets arrived, and
		// then holds still.
		EngineHost.Run(2f, DT);
		Assert.True(boss.arrived);
		float x = boss.transform.position.x;
		Assert.InRange(x, 840f, 850f);
		EngineHost.Run(7.5f, DT);   // t = 9.5
		Assert.Equal(x, boss.transform.position.x, 3);
		Assert.Empty(Enemies(EnemyType.EnemyMissile2));

		EngineHost.Run(2.5f, DT);   // t = 12, the mouth opened at 10 for 1 s
		Enemy missile = Assert.Single(Enemies(EnemyType.EnemyMissile2));
		Assert.NotNull(missile.GetComponent<FleetPath>());
		Assert.Equal(manager.transform, missile.transform.parent);
		Assert.Equal(60f * 1.3f, missile.HP, 2);   // level difficulty 0 + 1
		EngineHost.Run(5.8f, DT);   // t = 17.8, next volley comes 7 to 10 s later
		Assert.Single(Enemies(EnemyType.EnemyMissile2));
		EngineHost.Run(4f, DT);
		Assert.Equal(2, Enemies(EnemyType.EnemyMissile2).Length);
		NoExceptions();
	}

	EnemyBoss05 Boss05()
	{
		// Both bomb kinds are prefabs; the tests find their copies later through Enemies by their
		// type field.
		GameObject bomb = EnemyPrefab<Enemy>(EnemyType.EnemyBomb);
		GameObject inner = EnemyPrefab<EnemyInnerBomb>(EnemyType.EnemyInnerBomb);
		EnemyInnerBomb ib = inner.GetComponent<EnemyInnerBomb>();
		ib.levelsprite = inner.AddComponent<exSprite>();
		EnemyBoss05 boss = MakeEnemy<EnemyBoss05>(new Vector3(800, 0, 0), 4000);
		boss.bombPrefab = bomb;
		boss.innerBombPrefab = inner;
		boss.core = Child("core", boss.transform);
		boss.core.AddComponent<Animation>();
		boss.eyeLight = Child("eye", boss.transform);
		boss.eyeLight.AddComponent<exSprite>();
		boss.rotate = Child("rotate", boss.transform).AddComponent<Rotate>();
		boss.fireInterval = 0.5f;
		// With fireInterval 0.5 and attackTimes 2, the tests expect one bomb to launch every 0.5
		// s, two single shots, and then the full volley.
		boss.generateInterval = 100;
		boss.stunInterval = 5;
		boss.rotateSpeed = 30;
		boss.attackTimes = 2;
		Bar(boss);
		Go(boss);
		return boss;
	}

	static int Fired(EnemyType type)
	{
		// A bomb counts as fired once it carries a StraightPath; bombs still in their ring have
		// none.
		return Enemies(type).Count(e => e.GetComponent<StraightPath>() != null);
	}

	[Fact]
	public void Boss05StartsWithHiddenRingsShootsThenVolleysAndRelaunches()
	{
		EnemyBoss05 boss = Boss05();
		EngineHost.Step(B);
		Assert.Equal(6, Enemies(EnemyType.EnemyInnerBomb).Length);
		Assert.Equal(20, Enemies(EnemyType.EnemyBomb).Length);
		Assert.False(boss.bar.gameObject.activeSelf);
		// At the start the boss is shielded: 6 inner bombs and a ring of 20 bombs exist, and its
		// bar and collider are off.
		Assert.False(boss.GetComponent<Collider>().enabled);

		EngineHost.Run(0.5f, B);
		Assert.Equal(1, Fired(EnemyType.EnemyBomb));
		EngineHost.Run(0.5f, B);
		Assert.Equal(2, Fired(EnemyType.EnemyBomb));
		EngineHost.Run(0.5f, B);
		Assert.Equal(20, Fired(EnemyType.EnemyBomb));   // the volley
		Assert.Contains("BombCore_Attack", boss.core.GetComponent<Animation>().played);

		EngineHost.Run(6.375f, B);   // t = 8: 1 s, then two rings 2.5 s apart, then idle
		Assert.Equal(40, Enemies(EnemyType.EnemyBomb).Length);
		Assert.Equal(20, Fired(EnemyType.EnemyBomb));
		// By t = 8 a second ring of 20 stands unfired, the rotator runs at rotateSpeed 30 again,
		// the core has gone back to its idle clip and the eye light has faded to alpha 0.
		Assert.Equal(30f, boss.rotate.speed);
		Assert.Equal("BombCore_Idle", boss.core.GetComponent<Animation>().played.Last());
		Assert.Equal(0f, boss.eyeLight.GetComponent<exSprite>().color.a, 3);
		NoExceptions();
	}

	[Fact]
	public void Boss05StunOpensWhenInnerBombsAreClearedAndEndsAfterAQuarterOfMaxHP()
	{
		EnemyBoss05 boss = Boss05();
		EngineHost.Step(B);
		// Killing all six inner bombs opens the stun, which turns the bar and collider on.
		foreach (Enemy e in Enemies(EnemyType.EnemyInnerBomb)) e.Hurt(1000, HurtType.Normal, WeaponType.MachineGun);
		EngineHost.Run(0.5f, B);
		Assert.Empty(Enemies(EnemyType.EnemyInnerBomb));
		Assert.True(boss.bar.gameObject.activeSelf && boss.GetComponent<Collider>().enabled);

		// The stun ends once damage exceeds a quarter of maxHP, 4000 / 4 = 1000: 900 + 101 = 1001
		// closes it and leaves 4000 − 1001 = 2999.
		boss.Hurt(900, HurtType.Normal, WeaponType.MachineGun);
		EngineHost.Run(1f, B);
		Assert.True(boss.GetComponent<Collider>().enabled);   // 900 <= 1000, stun goes on
		boss.Hurt(101, HurtType.Normal, WeaponType.MachineGun);
		EngineHost.Step(B);
		Assert.False(boss.bar.gameObject.activeSelf || boss.GetComponent<Collider>().enabled);
		Assert.Equal(2999f, boss.HP);
		// 2.625 s, 21 steps of B, after the stun ends the six inner bombs are back.
		EngineHost.Run(2.625f, B);
		Assert.Equal(6, Enemies(EnemyType.EnemyInnerBomb).Length);
		NoExceptions();
	}

	[Fact]
	public void InnerBombTakesItsConfigRowAndColoursByWholeLevel()
	{
		EnemyInnerBomb bomb = MakeEnemy<EnemyInnerBomb>(Vector3.zero);
		bomb.type = EnemyType.EnemyInnerBomb;
		bomb.levelsprite = bomb.gameObject.AddComponent<exSprite>();
		// LevelUp(2.7) scales the config row: HP 80 and hit damage 40 by 1.54, speed 200 by 1.135,
		// with score 80. The sprite colour follows the whole level, green at 2.7 and cyan at 4.5.
		bomb.LevelUp(2.7f);
		Assert.Equal(80f * 1.54f, bomb.maxHP, 2);
		Assert.Equal(40f * 1.54f, bomb.hitHurt, 2);
		Assert.Equal(200f * 1.135f, bomb.originSpeed, 2);
		Assert.Equal(80, bomb.score);
		Assert.Equal(Color.green, bomb.levelsprite.color);
		bomb.LevelUp(4.5f);
		Assert.Equal(Color.cyan, bomb.levelsprite.color);
		Go(bomb);
		EngineHost.Step(DT);
		// Activation fills HP to the levelled maxHP.
		Assert.Equal(bomb.maxHP, bomb.HP);
	}

	// ---- rules ----

	[Fact]
	public void FrozenEnemyTakesDoubleDamageAndDiesOnceGivingScoreAndCoins()
	{
		Enemy e = MakeEnemy<Enemy>(new Vector3(300, 0, 0));
		e.score = 100;
		e.coins = 5;
		e.explosion = EngineHost.CreatePrefab("boom");
		Go(e);
		EngineHost.Step(DT);
		// A freeze hit doubles its own damage, so 10 costs 20. While frozen, the two 40s cost 80
		// each, more than the 80 left, yet score.damage records 10 + 40 + 40 = 90.
		e.Hurt(10, HurtType.Freeze, WeaponType.None);
		Assert.Equal(80f, e.HP);
		Assert.True(e.GetIsFreezing());
		e.Hurt(40, HurtType.Normal, WeaponType.MachineGun);
		e.Hurt(40, HurtType.Normal, WeaponType.MachineGun);
		Assert.Equal(90f, score.damage);   // unmultiplied
		EngineHost.Run(0.3f, DT);
		// The enemy dies only once despite the overkill: score 100, coins 5, chain 1 and a single
		// explosion copy.
		Assert.True(e == null);
		Assert.Equal(100, score.score);
		Assert.Equal(5, score.coins);
		Assert.Equal(1, score.chain);
		Assert.Single(Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>(), t => t.name == "boom(Clone)");
	}

	[Fact]
	public void FreezeWearsOffAndDamageIsSingleAgain()
	{
		Enemy e = MakeEnemy<Enemy>(new Vector3(300, 0, 0));
		Go(e);
		EngineHost.Step(DT);
		// 5 freeze damage costs 10, leaving 90. After freezeInterval plus 0.1 s the next 10 costs
		// just 10, leaving 80.
		e.Hurt(5, HurtType.Freeze, WeaponType.None);
		EngineHost.Run(e.freezeInterval + 0.1f, DT);
		Assert.False(e.GetIsFreezing());
		e.Hurt(10, HurtType.Normal, WeaponType.MachineGun);
		Assert.Equal(80f, e.HP);
	}

	[Fact]
	public void PlayerArmorTakesDamageFirstThenShipHPUntilThePlayerDies()
	{
		EngineHost.Step(DT);
		// Armor 50 absorbs the first 30 and keeps 20; the second 30 empties it, and its excess 10
		// never reaches HP.
		ship.armor.Set(50);
		player.Hurt(30, HurtType.Normal);
		player.Hurt(30, HurtType.Normal);   // the 10 beyond the armor is lost
		Assert.Equal(200f, ship.HP);
		Assert.False(ship.armor.isOn());
		// Beam hits go to HP: 200 − 150 = 50, then 60 drives it to 0, clamped there, and the
		// player is dead.
		player.Hurt(150, HurtType.Beam);
		Assert.Equal(50f, ship.HP);
		Assert.True(player.ent.alive);
		player.Hurt(60, HurtType.Beam);
		Assert.Equal(0f, ship.HP);
		Assert.False(player.ent.alive);
	}

	[Fact]
	public void EnemyFlyingIntoTheShipHurtsItByItsHitHurtOnceAndOneThatPassesByDoesNot()
	{
		EnemyPrefab<Enemy>(EnemyType.EnemyMissile2, "Enemy/EnemyMissile2");
		// Both copies come from the registered Enemy/EnemyMissile2 prefab at level 3. The one at y
		// 300 passes above the ship's box, which spans y −50 to 50, and must do nothing.
		Enemy hitter = manager.GenerateEnemy(EnemyType.EnemyMissile2, Vector3.zero, EnemyPath.Straight, 3, 0).GetComponent<Enemy>();
		manager.GenerateEnemy(EnemyType.EnemyMissile2, new Vector3(0, 300, 0), EnemyPath.Straight, 3, 0);
		Assert.Equal(48f, hitter.hitHurt, 3);

		EngineHost.Run(5f, DT);   // through the ship and out the other side
		Assert.True(hitter.transform.position.x < -700);
		// Only one 48 is lost, although the hitter flies through the whole box.
		Assert.Equal(200f - 48f, ship.HP, 3);
		NoExceptions();
	}

	[Fact]
	public void ShotsInFlightWhenTheirGunGoesAreDestroyedOnArrivalNotPooled()
	{
		EnemyMachineGun gun = new GameObject("gun").AddComponent<EnemyMachineGun>();
		gun.bulletObj = ShotPrefab<Bullet>();
		EngineHost.Run(0.25f, 0.05f);   // one bullet out
		// After 0.25 s exactly one bullet is in flight. Destroying its gun marks it toDestroy on
		// the next step, and it is removed when it arrives instead of being pooled, after costing
		// 5.
		Bullet flying = Object.FindObjectsOfType(typeof(Bullet)).Cast<Bullet>().Single();
		Object.Destroy(gun.gameObject);
		EngineHost.Step(0.05f);
		Assert.True(flying.toDestroy);
		EngineHost.Run(0.4f, 0.05f);
		Assert.True(flying == null);
		Assert.Equal(195f, ship.HP);
		NoExceptions();
	}
}
