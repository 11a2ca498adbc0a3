using UnityEngine;

public static class Vector3Extensions
{
	/// <summary>
	/// The vector with z replaced.
	/// </summary>
	public static Vector3 GetChangeVector(this Vector3 v, float z)
	{
		v.z = z;
		return v;
	}
}
