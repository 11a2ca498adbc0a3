// Small enums of the combat code, kept together.

public enum WeaponType
{
	None,
	MachineGun,
	MissleLauncher,
	LaserGun,
	BeamGun,
	Funnel,
	BarrageLauncher
}

public enum WeaponFlag
{
	Player,
	Enemy
}

// Normal is the plain hit of bullets and missiles.
public enum HurtType
{
	Normal,
	Freeze,
	Beam,
	Explosion
}

public enum BossPart
{
	MachineGun,
	Missile
}

// Every type that is spawned or has a row in ConfigHelper's enemy table.
public enum EnemyType
{
	EnemySnowman,
	EnemyMissile2,
	EnemyBomb,
	EnemyInnerBomb,
	EnemyBoss03,
	EnemyBoss04,
	EnemyBoss05
}

public enum EnemyPath
{
	Straight,
	FleetPath
}
