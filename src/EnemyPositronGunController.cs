using UnityEngine;

/// <summary>
/// A boss's positron gun; stage 0 is idle.
/// </summary>
[System.Serializable]
public class EnemyPositronGunController : MonoBehaviour
{
	public int stage;
}
