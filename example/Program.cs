// The start: does what Unity, the host, would do for a battle scene. It builds in code the objects the scene
// would hold, with their inspector values, runs a few seconds of frames through the engine stand-in and prints
// what the game computed. It holds no game logic.
using System;
using UnityEngine;

static class Program
{
	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject prefab = EngineHost.CreatePrefab(name);
		foreach (Type t in components) prefab.AddComponent(t);
		return prefab;
	}

	static void Main()
	{
		EngineHost.Reset();

		// The managers the game's classes look up.
		GameObject managers = new GameObject("Managers");
		managers.AddComponent<WeaponManager>();
		EnemyManager enemyManager = managers.AddComponent<EnemyManager>();
		ScoreManager score = managers.AddComponent<ScoreManager>();
		managers.AddComponent<AudioManager>();
		managers.AddComponent<MissionManager>();

		// The player's ship.
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(-200, 0, 0);
		player.AddComponent<Entity>();
		PlayerController playerController = player.AddComponent<PlayerController>();
		playerController.ship = player.AddComponent<Ship>();
		player.AddComponent<SphereCollider>().radius = 30;

		// A machine-gun cat on the ship: cat, weapon, bullets by level, range trigger.
		GameObject catPrefab = Prefab("MachineGunCat", typeof(CatController), typeof(MachineGunController), typeof(SphereCollider));
		MachineGunController gun = catPrefab.GetComponent<MachineGunController>();
		gun.cat = catPrefab.GetComponent<CatController>();
		gun.bulletSpeed = 3000;
		gun.baseInterval = 0.2f;
		gun.bulletTransform = catPrefab.transform;
		gun.bulletObjs = new GameObject[10];
		for (int i = 0; i < gun.bulletObjs.Length; i++) gun.bulletObjs[i] = Prefab("Bullet" + i, typeof(Entity), typeof(Bullet));
		SphereCollider range = catPrefab.GetComponent<SphereCollider>();
		range.isTrigger = true;
		range.radius = 900;
		WeaponManager.Instance().weapons[0].SetLevel(3);
		GameObject cat = (GameObject)UnityEngine.Object.Instantiate(catPrefab, player.transform.position, Quaternion.identity);
		cat.transform.parent = player.transform;
		gun = cat.GetComponent<MachineGunController>();

		// Enemy prefabs where EnemyManager finds them, and two enemies on their paths.
		foreach (EnemyType type in new[] { EnemyType.EnemySnowman, EnemyType.EnemyMissile2 })
		{
			GameObject enemy = Prefab(type.ToString(), typeof(Entity), typeof(Enemy), typeof(BoxCollider));
			enemy.tag = "Enemy";
			enemy.GetComponent<Enemy>().type = type;
			enemy.GetComponent<BoxCollider>().size = new Vector3(60, 60, 1);
			EngineHost.RegisterResource("Enemy/" + type, enemy);
		}
		Enemy snowman = enemyManager.GenerateEnemy(EnemyType.EnemySnowman, new Vector3(500, 100, 0), EnemyPath.Straight, 0, 0).GetComponent<Enemy>();
		Enemy missile = enemyManager.GenerateEnemy(EnemyType.EnemyMissile2, new Vector3(950, -100, 0), EnemyPath.FleetPath, 0, 0).GetComponent<Enemy>();

		for (int second = 1; second <= 5; second++)
		{
			EngineHost.Run(1);
			int shots = UnityEngine.Object.FindObjectsOfType(typeof(Bullet)).Length;
			Console.WriteLine("t={0}s  cat level {1}, bullets in flight {2} | snowman {3} | missile {4} | score {5}, coins {6}, damage dealt {7:F0}, ship HP {8:F0}",
				second, gun.cat.level, shots, Describe(snowman), Describe(missile), score.score, score.coins, score.damage, playerController.ship.HP);
		}
		foreach (var log in EngineHost.Logs)
			if (log.type == LogType.Exception || log.type == LogType.Error) Console.WriteLine(log.type + ": " + log.condition);
	}

	static string Describe(Enemy enemy)
	{
		if (enemy == null) return "dead";
		return string.Format("HP {0:F0}/{1:F0} at x {2:F0}", enemy.HP, enemy.maxHP, enemy.transform.position.x);
	}
}
