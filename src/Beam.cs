using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The beam's trigger area. Each Reset hurts once everything it covers at the next physics step:
/// enemies for flag Player, the player for flag Enemy.
/// </summary>
[System.Serializable]
public class Beam : MonoBehaviour
{
	public WeaponFlag flag;
	public int damage;

	private bool hitting;
	private int resetFrame;
	private List<GameObject> hitList = new List<GameObject>();

	public virtual void Reset()
	{
		hitList.Clear();
		hitting = true;
		resetFrame = Time.frameCount;
	}

	public virtual void LateUpdate()
	{
		// Closes after the physics step of a later frame than the Reset.
		if (hitting && Time.frameCount > resetFrame)
			hitting = false;
	}

	public virtual void OnTriggerStay(Collider other)
	{
		if (!hitting || hitList.Contains(other.gameObject)) return;
		if (other.CompareTag(flag == WeaponFlag.Player ? "Enemy" : "Player")
			&& Entity.HurtTarget(other.gameObject, flag, damage, HurtType.Beam, WeaponType.BeamGun))
			hitList.Add(other.gameObject);
	}
}
