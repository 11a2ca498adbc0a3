/*
 * Drives the cat weapons, enemy-flag weapons, the armor skill and several animation-event
 * receivers through EngineHost, and checks the results as plain numbers. Before every test the
 * constructor builds the managers and a tagged Player ship. Helpers then assemble prefabs the way
 * the inspector would, set the weapon's level in WeaponManager, and instantiate a copy (for a cat,
 * under the player). Enemies are placed with a very large maxHP. Each test advances time with Run
 * or Step and reads damage as maxHP minus HP through Lost.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Cats sit on the player's ship (at the origin); enemies come into their range.
public class CatsTests
{
	readonly PlayerController player;
	readonly WeaponManager wm;

	/// <summary>
	/// xUnit makes a new instance for every test, so this runs before each one; Reset is called
	/// before anything is created, so the managers and Player below go into the reset engine rather
	/// than into the previous test's scene.
	/// </summary>
	public CatsTests()
	{
		EngineHost.Reset();
		GameObject m = new GameObject("Managers");
		wm = m.AddComponent<WeaponManager>();
		m.AddComponent<EnemyManager>();
		m.AddComponent<ScoreManager>();
		m.AddComponent<AudioManager>();
		GameObject p = new GameObject("Player");
		p.tag = "Player";
		p.AddComponent<Entity>();
		player = p.AddComponent<PlayerController>();
		// Enemy-flag weapons in later tests are judged by this Ship's HP and armor, and the
		// radius-30 collider below is what their shots have to reach.
		player.ship = p.AddComponent<Ship>();
		p.AddComponent<SphereCollider>().radius = 30;
	}

	/// <summary>
	/// Every cat, shot and gun starts as one of these prefabs, which a test fills in and then
	/// copies with Object.Instantiate.
	/// </summary>
	static GameObject Prefab(string name, params Type[] types)
	{
		GameObject p = EngineHost.CreatePrefab(name);
		foreach (Type t in types) p.AddComponent(t);
		return p;
	}

	static GameObject Child(GameObject parent, string name, params Type[] types)
	{
		GameObject c = Prefab(name, types);
		// The parent setter calls SetParent with worldPositionStays true, so the child keeps its
		// world position; unlike the Child helper in CombatTests, this one does not zero the local
		// position afterwards.
		c.transform.parent = parent.transform;
		return c;
	}

	// One shot prefab a level.
	static GameObject[] Levels(Type shot)
	{
		// Index i holds the level-i shot, named by type and index (Bullet0 to Bullet9), so level 2
		// should pick a[2] and level 3 a[3], as the first test checks.
		GameObject[] a = new GameObject[10];
		for (int i = 0; i < a.Length; i++) a[i] = Prefab(shot.Name + i, typeof(Entity), shot);
		return a;
	}

	static exSpriteAnimation Anim(GameObject go, params string[] clips)
	{
		// An existing exSpriteAnimation is reused, so calling this twice on one object adds to the
		// same clip list; the first clip becomes the default, and with no clips the default is
		// null.
		exSpriteAnimation a = go.GetComponent<exSpriteAnimation>() ?? go.AddComponent<exSpriteAnimation>();
		foreach (string c in clips) a.animations.Add(new exSpriteAnimClip { name = c });
		a.defaultAnimation = a.animations.Count > 0 ? a.animations[0] : null;
		return a;
	}

	// The cat prefab (cat, weapon, range trigger) as the inspector sets it, put on the ship; its weapon
	// in WeaponManager is at level.
	T Cat<T>(int weapon, int level, Action<GameObject, CatController, T> setup) where T : Component
	{
		GameObject p = Prefab("Cat", typeof(CatController), typeof(T), typeof(SphereCollider));
		p.GetComponent<CatController>().weaponIndex = weapon;
		p.GetComponent<SphereCollider>().isTrigger = true;
		p.GetComponent<SphereCollider>().radius = 600;
		// setup runs on the prefab before Instantiate, so whatever it sets, including children
		// added with Child, is carried into the copy the test then uses.
		setup(p, p.GetComponent<CatController>(), p.GetComponent<T>());
		// The level is in place before the copy exists; the component returned below belongs to
		// the copy, not the prefab.
		wm.weapons[weapon].SetLevel(level);
		GameObject go = (GameObject)Object.Instantiate(p);
		// The player is never moved, so ranges are measured from about the origin: Foe(300) lies
		// inside the 600 range trigger and Foe(900) outside it.
		go.transform.parent = player.transform;
		return go.GetComponent<T>();
	}

	static Enemy Foe(float x, float y = 0)
	{
		GameObject go = new GameObject("Enemy");
		go.tag = "Enemy";
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<Entity>();
		Enemy e = go.AddComponent<Enemy>();
		// 100000 HP is far above the few hundred points these tests deal, so Lost keeps counting
		// instead of stopping at a kill.
		e.maxHP = 100000;
		go.AddComponent<SphereCollider>().radius = 20;
		return e;
	}

	static float Lost(Enemy e) { return e.maxHP - e.HP; }

	// An enemy's machine gun (10 a bullet) and missile launcher (5 a missile), flag Enemy, at x.
	static GameObject EnemyGuns(float x)
	{
		// Both controllers share one prefab and one 600-radius trigger; the copy is placed at (x,
		// 0), so EnemyGuns(400) has the ship at the origin 400 away, inside range.
		GameObject p = Prefab("EnemyGuns", typeof(MachineGunController), typeof(MissleLauncherController), typeof(SphereCollider));
		MachineGunController mg = p.GetComponent<MachineGunController>();
		mg.flag = WeaponFlag.Enemy;
		mg.bullet = Prefab("Bullet", typeof(Bullet));
		mg.bulletSpeed = 3000;
		mg.bulletTransform = p.transform;
		MissleLauncherController ml = p.GetComponent<MissleLauncherController>();
		ml.flag = WeaponFlag.Enemy;
		ml.missle = Prefab("Missle", typeof(Entity), typeof(Missle));
		ml.damage = 5;
		ml.missleTransform = p.transform;
		p.GetComponent<SphereCollider>().isTrigger = true;
		p.GetComponent<SphereCollider>().radius = 600;
		return (GameObject)Object.Instantiate(p, new Vector3(x, 0, 0), Quaternion.identity);
	}

	MachineGunController MachineGunCat(int level, GameObject[] bullets)
	{
		// The machine gun is weapon index 0; its shot prefab is picked from bullets by level.
		return Cat<MachineGunController>(0, level, (p, cat, w) => {
			w.cat = cat; w.bulletSpeed = 3000; w.baseInterval = 0.2f; w.bulletObjs = bullets; w.bulletTransform = p.transform;
		});
	}

	[Fact]
	public void MachineGunCatShootsTheEnemyInRangeLevelsWithItsWeaponAndSwitchesTarget()
	{
		GameObject[] bullets = Levels(typeof(Bullet));
		MachineGunController mg = MachineGunCat(2, bullets);
		// e at 300 is inside the 600 trigger; far at 900 is outside and must take nothing.
		Enemy e = Foe(300), far = Foe(900);
		EngineHost.Run(1);
		Assert.Equal(2, mg.cat.level);
		// Damage reads 72 × 0.2 = 14.4 at level 2, yet the losses must be whole multiples of 14:
		// three to six hits in one second come to 42 to 84.
		Assert.Equal(72 * 0.2f, mg.damage, 3);
		Assert.Same(bullets[2], mg.bullet);
		Assert.InRange(Lost(e), 3 * 14, 6 * 14);
		Assert.Equal(0, Lost(e) % 14);
		Assert.Equal(0, Lost(far));

		wm.weapons[0].Levelup();
		// A single Step is enough for the cat to pick up level 3: damage becomes 86 × 0.2 = 17.2
		// and the shot becomes bullets[3].
		EngineHost.Step();
		Assert.Equal(3, mg.cat.level);
		Assert.Equal(86 * 0.2f, mg.damage, 3);
		Assert.Same(bullets[3], mg.bullet);

		Enemy other = Foe(300, 200);
		// other at (300, 200) is about 361 from the origin, inside range; SetTarget makes it the
		// target over e, which was already being shot.
		mg.cat.SetTarget(other.ent);
		EngineHost.Run(1);
		Assert.Same(other.ent, mg.target);
		Assert.True(Lost(other) > 0);
	}

	[Fact]
	public void MachineGunPowerUpFires15PercentFasterUntilPowerDown()
	{
		MachineGunController mg = MachineGunCat(0, Levels(typeof(Bullet)));
		Enemy e = Foe(300);
		// Each phase lasts twelve seconds. The powered phase must lose 1.1 to 1.21 times as much
		// as the normal one, around the expected 1.15, and the third phase must be back within 20
		// points of normal.
		EngineHost.Run(12);
		float normal = Lost(e);
		mg.cat.PowerUp();
		EngineHost.Run(12);
		float powered = Lost(e) - normal;
		mg.cat.PowerDown();
		EngineHost.Run(12);
		Assert.InRange(powered / normal, 1.1f, 1.21f);
		Assert.InRange(Lost(e) - normal - powered, normal - 20, normal + 20);
	}

	[Fact]
	public void BaoziCatThrowsWhenItsAttackAnimationCallsLaunchBaozi()
	{
		GameObject[] baozi = { Prefab("B0", typeof(Baozi)), Prefab("B1", typeof(Baozi)), Prefab("B2", typeof(Baozi)) };
		BaoziCatController bc = Cat<BaoziCatController>(6, 4, (p, cat, w) => {
			Transform gun = Child(p, "Gun").transform;
			w.cat = cat; w.gun = gun; w.bulletTransform = gun; w.bulletSpeed = 3000; w.baseInterval = 0.2f;
			// The Gun child is both where throws start and what LaunchBaozi moves; the Animator's
			// triggers list lets the test see the attack request.
			w.bulletObjs = baozi; w.animator = p.AddComponent<Animator>();
		});
		Enemy e = Foe(300);
		EngineHost.Run(0.5f);
		Assert.Contains("attack", bc.animator.triggers);
		// Half a second brings the attack trigger but no damage, because throwing waits for the
		// animation event; level 4 of weapon 6 picks baozi[1] of the three.
		Assert.Equal(0, Lost(e));
		Assert.Same(baozi[1], bc.bullet);

		bc.gameObject.SendMessage("LaunchBaozi");
		// The message is handled at once: the gun is already at (150, 500, 0) before any further
		// step, and the baozi thrown then costs 104 × 0.2 = 20.8.
		Assert.Equal(new Vector3(150, 500, 0), bc.gun.position);
		EngineHost.Run(0.5f);
		Assert.Equal(104 * 0.2f, Lost(e), 2);
	}

	[Fact]
	public void MissileCatLaunchesOnItsIntervalAndSwitchesWhenTheCatIsGivenATarget()
	{
		GameObject[] missiles = Levels(typeof(Missle));
		MissleLauncherController ml = Cat<MissleLauncherController>(1, 3, (p, cat, w) => {
			w.cat = cat; w.baseInterval = 1; w.missleObjs = missiles; w.missleTransform = p.transform;
		});
		Enemy e = Foe(300);
		EngineHost.Run(2.6f);
		Assert.Same(missiles[3], ml.missle);
		Assert.Equal(69, ml.damage);
		// With interval 1, 2.6 seconds must show exactly two landed level-3 missiles, 2 × 69 =
		// 138.
		Assert.Equal(2 * 69, Lost(e), 2);

		Enemy other = Foe(200, 200);
		ml.cat.SetTarget(other.ent);
		EngineHost.Run(1);
		Assert.Same(other.ent, ml.target);
		// Retargeted at (200, 200), about 283 away, one more second lands exactly one 69-point
		// missile on it.
		Assert.Equal(69, Lost(other), 2);

		ml.cat.PowerUp();
		// A power-up divides the interval by 1.15, giving 1 / 1.15 ≈ 0.8696, and PowerDown
		// restores exactly 1.
		Assert.Equal(1 / 1.15f, ml.shootIntervalFactor, 4);
		ml.cat.PowerDown();
		Assert.Equal(1, ml.shootIntervalFactor);
	}

	[Fact]
	public void BarrageCatFiresAVolleyThatExplodesOnTheEnemiesAtItsTarget()
	{
		GameObject[] barrages = Levels(typeof(Barrage));
		BarrageLauncherController bl = Cat<BarrageLauncherController>(5, 1, (p, cat, w) => {
			w.cat = cat; w.baseInterval = 3; w.barrageSpeed = 1500; w.barrageObjs = barrages;
		});
		Enemy e = Foe(300), near = Foe(330, 30), away = Foe(300, 200);
		EngineHost.Run(1.5f);
		Assert.Same(barrages[1], bl.barrage);
		// At level 1 explosionDamage is 48 × 3 / 5 = 28.8, and each of the five hits lands as 28,
		// so e and near each lose 140. near at (330, 30) is about 42 from e and shares the blast;
		// away, 200 above, does not.
		Assert.Equal(48 * 3 / 5f, bl.explosionDamage, 3);
		Assert.Equal(5 * 28, Lost(e));
		Assert.Equal(5 * 28, Lost(near));
		Assert.Equal(0, Lost(away));

		// Powered up, the next volley hits twice as hard.
		bl.cat.PowerUp();
		EngineHost.Run(3.5f);
		// Doubled, 28.8 becomes 57.6 and lands as 57 a hit, so the second volley adds 5 × 57 =
		// 285.
		Assert.Equal(5 * 28 + 5 * 57, Lost(e));
	}

	[Fact]
	public void FunnelCatSendsFangsThatHitAndComeHome()
	{
		FunnelController f = Cat<FunnelController>(2, 1, (p, cat, w) => {
			w.fangObjs = Levels(typeof(Fang));
			w.idleObj = Child(p, "Idle");
			w.fightObj = Child(p, "Fight");
			w.idleAnimation = Anim(w.idleObj, "FunnelCat_Idle");
			w.fightAnimation = Anim(w.fightObj, "FunnelCat_Attack");
		});
		Enemy e = Foe(300);
		EngineHost.Run(1.5f);
		// (int)(66 × 0.38) = (int)25.08 = 25: fang damage is truncated, and every loss must be a
		// whole number of such hits, at least five.
		Assert.Equal((int)(66 * 0.38f), f.damage);
		Assert.True(f.CheckFang());
		Assert.True(f.fightObj.activeSelf && !f.idleObj.activeSelf);
		Assert.True(Lost(e) >= 5 * f.damage);
		Assert.Equal(0, Lost(e) % f.damage);

		f.GetComponent<CatController>().PowerUp();
		Assert.Equal(2, f.damageFactor);
		// With the enemy gone, the fangs must come home within two seconds: fangPool[0] ends at
		// the cat's position and the idle object shows again.
		Object.Destroy(e.gameObject);
		EngineHost.Run(2);
		Assert.False(f.CheckFang());
		Assert.True(f.idleObj.activeSelf && !f.fightObj.activeSelf);
		Assert.Equal(f.transform.position, f.fangPool[0].transform.position);
	}

	[Fact]
	public void BeamCatHitsWhatItsBeamCoversOncePerShot()
	{
		BeamGunController bg = Cat<BeamGunController>(3, 4, (p, cat, w) => {
			GameObject beam = Child(p, "Beam", typeof(Beam), typeof(BoxCollider));
			// The 800 by 40 box is centred 400 ahead of the cat, covering x 0 to 800 and y −20 to
			// 20, so e at (300, 0) is inside and off at (300, 300) is not.
			beam.transform.localPosition = new Vector3(400, 0, 0);
			beam.GetComponent<BoxCollider>().isTrigger = true;
			beam.GetComponent<BoxCollider>().size = new Vector3(800, 40, 1);
			w.cat = cat; w.baseInterval = 1; w.beam = beam.GetComponent<Beam>();
			w.beamHalo = Anim(Child(p, "Halo"), "h0", "h1", "h2");
			w.beamAnimation = Anim(Child(p, "Anim"), "b0", "b1", "b2");
		});
		Enemy e = Foe(300), off = Foe(300, 300);
		EngineHost.Run(0.5f);
		Assert.Equal(93, bg.damage);
		// Level 4 selects the second clip of each list: h1 becomes the halo default and b1 plays
		// on the beam animation.
		Assert.Equal("h1", bg.beamHalo.defaultAnimation.name);
		Assert.True(bg.beamAnimation.IsPlaying("b1"));
		Assert.Equal(93, Lost(e));
		Assert.Equal(0, Lost(off));
		EngineHost.Run(1);
		Assert.Equal(2 * 93, Lost(e));

		bg.cat.PowerUp();
		EngineHost.Run(1);
		// With interval 1, an unpowered second adds one 93-point hit. After PowerUp the next
		// second adds two, taking e from 2 × 93 to 4 × 93.
		Assert.Equal(4 * 93, Lost(e));
	}

	/// <summary>
	/// Builds the parts LaserGunController drives: a laser sprite, a hit marker, idle and fight
	/// objects, and three coloured line renderers, all started inactive so a test can see which one
	/// is switched on; the enemy-laser test reuses it without a cat.
	/// </summary>
	static void LaserParts(GameObject p, LaserGunController w)
	{
		w.myTransform = p.transform;
		w.laser = Child(p, "Laser", typeof(exSprite)).GetComponent<exSprite>();
		w.hit = Child(p, "Hit");
		w.laserRed = Child(p, "Red", typeof(LineRenderer)).GetComponent<LineRenderer>();
		w.laserBlue = Child(p, "Blue", typeof(LineRenderer)).GetComponent<LineRenderer>();
		w.laserRainbow = Child(p, "Rainbow", typeof(LineRenderer)).GetComponent<LineRenderer>();
		w.laserRed.gameObject.SetActive(false);
		w.laserBlue.gameObject.SetActive(false);
		w.laserRainbow.gameObject.SetActive(false);
		w.idleObj = Child(p, "Idle");
		w.fightObj = Child(p, "Fight");
		w.idleAnimation = Anim(w.idleObj, "LaserCatAnimation");
	}

	[Fact]
	public void LaserCatRampsUpOnItsTargetFromTheStart()
	{
		LaserGunController lg = Cat<LaserGunController>(4, 7, (p, cat, w) => { w.cat = cat; LaserParts(p, w); });
		Enemy e = Foe(300);
		EngineHost.Run(2);
		Assert.Equal(161, lg.maxDamage);
		Assert.Equal(10, lg.laser.scale.x);
		Assert.True(lg.laserRainbow.gameObject.activeSelf && !lg.laserRed.gameObject.activeSelf);
		Assert.InRange(lg.laser.color.a, 0.9f, 0.92f);
		// 141 a second ramping to 161 over the first second: 141 * 2 + 20 * 1.5.
		Assert.InRange(Lost(e), 310, 314);
		Assert.Same(e, lg.target);

		// The locked enemy is destroyed: the beam goes out and the cat rests.
		Object.Destroy(e.gameObject);
		EngineHost.Run(0.5f);
		Assert.False(lg.laserRainbow.gameObject.activeSelf || lg.hit.activeSelf);
		Assert.True(lg.idleObj.activeSelf && !lg.fightObj.activeSelf);
	}

	[Fact]
	public void EnemyLaserWithoutACatBurnsThePlayer()
	{
		GameObject p = Prefab("EnemyLaser", typeof(LaserGunController), typeof(SphereCollider));
		p.GetComponent<SphereCollider>().isTrigger = true;
		p.GetComponent<SphereCollider>().radius = 600;
		LaserGunController w = p.GetComponent<LaserGunController>();
		LaserParts(p, w);
		w.flag = WeaponFlag.Enemy;
		w.maxDamage = 40;
		// At (400, 0) with range 600 the laser reaches the ship at the origin, and running with no
		// cat must log no exception.
		Object.Instantiate(p, new Vector3(400, 0, 0), Quaternion.identity);
		EngineHost.Run(2);
		Assert.DoesNotContain(EngineHost.Logs, l => l.type == LogType.Exception);
		// 40 a second, ramping up over the first second: 40 * 0.5 + 40 * 1.
		Assert.InRange(player.ship.maxHP - player.ship.HP, 58, 62);
	}

	[Fact]
	public void WeaponsWithFlagEnemyShootThePlayer()
	{
		// The player's damage boost does not reach enemy shots.
		player.damageFactor = 2;
		GameObject guns = EnemyGuns(400);
		EngineHost.Run(2);
		Ship ship = player.ship;
		// Losing more than 50 in two seconds with a remainder of 5 mod 10 means an odd number of
		// 5-point missiles landed among any 10-point bullets.
		Assert.True(ship.HP < ship.maxHP - 50);
		Assert.Equal(5, (ship.maxHP - ship.HP) % 10);

		// An enemy's baozi thrower has no cat; its animation still launches at the player.
		GameObject p = Prefab("EnemyBaozi", typeof(BaoziCatController), typeof(SphereCollider));
		p.GetComponent<SphereCollider>().isTrigger = true;
		p.GetComponent<SphereCollider>().radius = 600;
		BaoziCatController bc = p.GetComponent<BaoziCatController>();
		bc.flag = WeaponFlag.Enemy;
		bc.freezeRotate = true;
		bc.bullet = Prefab("Baozi", typeof(Baozi));
		bc.bulletSpeed = 3000;
		bc.bulletTransform = p.transform;
		bc.animator = p.AddComponent<Animator>();
		bc = ((GameObject)Object.Instantiate(p, new Vector3(300, 0, 0), Quaternion.identity)).GetComponent<BaoziCatController>();
		// The guns are destroyed and a second passes, so shots already flying have landed before
		// hp is read; the single baozi must then cost exactly 10.
		Object.Destroy(guns);
		EngineHost.Run(1);
		float hp = ship.HP;
		bc.gameObject.SendMessage("LaunchBaozi");
		EngineHost.Run(0.5f);
		Assert.Equal(hp - 10, ship.HP);
	}

	[Fact]
	public void OpenedArmorSkillFillsArmorToMaxHPAndTakesHitsFirst()
	{
		ArmorController skill = new GameObject("Skill").AddComponent<ArmorController>();
		// One Step runs before Open. Open then gives the ship 200 armor, equal to its 200 HP.
		EngineHost.Step();
		skill.Open();
		Ship ship = player.ship;
		Assert.Equal("ITEM_3", skill.itemName);
		Assert.Equal(200, ship.armor.GetMax());
		Assert.Equal(200, ship.armor.Get());
		EnemyGuns(400);
		EngineHost.Run(1);
		Assert.Equal(200, ship.HP);
		// A second of enemy fire lands on the armor only: HP stays 200 while armor drops by 10 to
		// 100.
		Assert.InRange(ship.armor.Get(), 100, 190);
	}

	/// <summary>
	/// Places a beam weapon at (200, y) whose 400 by 40 box spans x 0 to 400 and y ± 20 around it.
	/// Halo and beam animation are the same component, so playing "beam" shows on both.
	/// </summary>
	static BeamWeapon BeamAt(float y)
	{
		GameObject go = new GameObject("BeamWeapon");
		go.transform.position = new Vector3(200, y, 0);
		BeamWeapon w = go.AddComponent<BeamWeapon>();
		w.beam = go.AddComponent<Beam>();
		w.beam.damage = 30;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(400, 40, 1);
		w.beamHalo = Anim(go, "beam");
		w.beamAnimation = w.beamHalo;
		return w;
	}

	[Fact]
	public void BeamAnimationEventsFireOneOrAllBeamWeapons()
	{
		GameObject go = new GameObject("Boss");
		BeamWeaponController bwc = go.AddComponent<BeamWeaponController>();
		go.AddComponent<BeamAnimationReceiver>().bwc = bwc;
		bwc.beamWeapons = new[] { BeamAt(0), BeamAt(300) };
		Enemy a = Foe(200), b = Foe(200, 300);
		EngineHost.Step();
		// Fire with argument 1 fires only beamWeapons[1], the one at y 300, so b loses 30 and a
		// loses nothing. AllFire then fires both, adding 30 to each.
		go.SendMessage("Fire", 1);
		EngineHost.Run(0.5f);
		Assert.Equal(0, Lost(a));
		Assert.Equal(30, Lost(b));
		Assert.True(bwc.beamWeapons[1].beamHalo.IsPlaying("beam"));
		go.SendMessage("AllFire");
		EngineHost.Run(0.5f);
		Assert.Equal(30, Lost(a));
		Assert.Equal(60, Lost(b));
	}

	[Fact]
	public void WeaponSubshipFiresTenLevel4BarragesEvery20sAndLocksItsLauncher()
	{
		GameObject p = Prefab("Subship", typeof(WeaponSubship), typeof(exSprite));
		WeaponSubship ws = p.GetComponent<WeaponSubship>();
		ws.sprite = p.GetComponent<exSprite>();
		ws.readySprite = Child(p, "Ready", typeof(exSprite)).GetComponent<exSprite>();
		ws.restSprite = Child(p, "Rest", typeof(exSprite)).GetComponent<exSprite>();
		// The ready and rest sprites carry indices 1 and 2, so the main sprite's index shows which
		// state it has copied.
		ws.readySprite.index = 1;
		ws.restSprite.index = 2;
		GameObject launcher = Child(p, "Launcher", typeof(BarrageLauncherController), typeof(SphereCollider));
		launcher.GetComponent<SphereCollider>().isTrigger = true;
		launcher.GetComponent<SphereCollider>().radius = 600;
		ws.barrageLauncherController = launcher.GetComponent<BarrageLauncherController>();
		ws.barrageLauncherController.barrageObjs = Levels(typeof(Barrage));
		ws.barrageLauncherController.barrageSpeed = 1500;
		ws = ((GameObject)Object.Instantiate(p)).GetComponent<WeaponSubship>();
		BarrageLauncherController bl = ws.barrageLauncherController;
		EngineHost.Step();
		Assert.Equal(SubshipType.Weapon, ws.type);
		Assert.Equal(1, ws.sprite.index);
		Assert.Same(bl.barrageObjs[4], bl.barrage);

		Enemy e = Foe(300);
		EngineHost.Run(3);
		// Timeline: ten barrages of 5 land within the first 3 seconds and the sprite switches to
		// rest; nothing more lands by 20 s; the next ten land by 23 s. While locked, 25 seconds
		// add nothing, and 22 seconds after unlocking add one volley of 50.
		Assert.Equal(10 * 5, Lost(e));
		Assert.Equal(2, ws.sprite.index);
		EngineHost.Run(17);
		Assert.Equal(50, Lost(e));
		EngineHost.Run(3);
		Assert.Equal(100, Lost(e));

		ws.SetWeaponLock(true);
		Assert.False(bl.gameObject.activeSelf);
		EngineHost.Run(25);
		Assert.Equal(100, Lost(e));
		ws.SetWeaponLock(false);
		EngineHost.Run(22);
		Assert.Equal(150, Lost(e));
	}

	[Fact]
	public void RichCatPreviewGuardHeadFollowsWeapon14Level()
	{
		GameObject go = new GameObject("Preview");
		go.SetActive(false);
		RichCatPreview rp = go.AddComponent<RichCatPreview>();
		rp.guardHead = Anim(go, "Cat16_Guard");
		// Read in pairs, weapon 14 at level 2 shows frame 0, levels 3 and 6 show 1, and levels 7
		// and 9 show 2. The frame is read right after SetActive(true) with no step, so the preview
		// must choose it when it is enabled.
		int[] levels = { 2, 3, 6, 7, 9 }, frames = { 0, 1, 1, 2, 2 };
		for (int i = 0; i < levels.Length; i++)
		{
			wm.weapons[14].SetLevel(levels[i]);
			go.SetActive(true);
			Assert.Equal(frames[i], rp.guardHead.frame);
			go.SetActive(false);
		}
	}

	[Fact]
	public void MonkeyKingAnimationEventsShootAndEndTheBullet()
	{
		GameObject king = new GameObject("MonkeyKing");
		king.transform.position = new Vector3(50, 60, 0);
		MonkeyKingController mk = king.AddComponent<MonkeyKingController>();
		mk.shootTransform = king.transform;
		GameObject b = new GameObject("Bullet");
		mk.bullet = b.AddComponent<MonkeyKingBullet>();
		b.AddComponent<MonkeyAnimHelper>().bullet = mk.bullet;
		GameObject anim = new GameObject("Attack");
		anim.AddComponent<MonkeyKingAttackAnimation>().monkeyKingController = mk;
		EngineHost.Step();
		// After the first step the bullet stays hidden until the animation's Shoot event, which
		// puts it at the shoot transform, (50, 60, 0).
		Assert.False(b.activeSelf);

		anim.SendMessage("Shoot");
		EngineHost.Step();
		Assert.True(mk.bullet.alive && b.activeSelf);
		Assert.Equal(new Vector3(50, 60, 0), b.transform.position);
		b.SendMessage("ToDestroy");
		// ToDestroy clears alive at once, but the object only goes inactive after the next step.
		Assert.False(mk.bullet.alive);
		EngineHost.Step();
		Assert.False(b.activeSelf);
	}

	[Fact]
	public void WeaponLevelStopsAtMaxAndKindDpsReadsThatWeaponsLevel()
	{
		WeaponData w = wm.weapons[1];
		w.SetLevel(8);
		w.Levelup();
		w.Levelup();
		// Level 8 plus two Levelups must stop at MAX_LEVEL. GetCatDps without a level reads the
		// weapon's current level (207 here), while passing 0 gives 40.
		Assert.Equal(WeaponManager.MAX_LEVEL, w.GetLevel());
		Assert.Equal(207, wm.GetCatDps(WeaponType.MissleLauncher));
		Assert.Equal(40, wm.GetCatDps(WeaponType.MissleLauncher, 0));
	}
}
