using System.Collections.Generic;

/// <summary>
/// Damage per second of each cat weapon kind at levels 0 to 9 (read by WeaponManager.GetCatDps).
/// </summary>
public static class CatDpsTable
{
	public static readonly Dictionary<WeaponType, float[]> dps = new Dictionary<WeaponType, float[]>
	{
		{ WeaponType.MachineGun,      new float[] { 50, 60, 72, 86, 104, 124, 149, 179, 215, 258 } },
		{ WeaponType.MissleLauncher,  new float[] { 40, 48, 58, 69, 83, 100, 120, 144, 172, 207 } },
		{ WeaponType.LaserGun,        new float[] { 45, 54, 65, 78, 93, 112, 134, 161, 194, 232 } },
		{ WeaponType.BeamGun,         new float[] { 45, 54, 65, 78, 93, 112, 134, 161, 194, 232 } },
		{ WeaponType.Funnel,          new float[] { 55, 66, 79, 95, 114, 137, 164, 197, 237, 284 } },
		{ WeaponType.BarrageLauncher, new float[] { 40, 48, 58, 69, 83, 100, 120, 144, 172, 207 } },
	};
}
