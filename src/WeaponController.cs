/*
 * Gives cat weapons a MonoBehaviour base in which every Unity message and weapon operation is a
 * virtual no-op. A subclass overrides only what it needs, and callers can invoke any member on any
 * weapon. When a getter is not overridden it returns zero or false, so damage, speed and range
 * computed from it come out as zero.
 */
using UnityEngine;

/// <summary>
/// Base of the cat weapons. Every member is a hook that some cat weapon overrides; here they do
/// nothing.
/// </summary>
[System.Serializable]
public class WeaponController : MonoBehaviour
{
	public virtual void Awake() {}
	public virtual void Start() {}
	public virtual void Update() {}
	/// <summary>
	/// Because the base declares OnTriggerStay, the engine sends it to every weapon while touching
	/// a trigger, even to weapons that do not override it.
	/// </summary>
	public virtual void OnTriggerStay(Collider other) {}
	public virtual void OnDestroy() {}

	public virtual void SetLevel(int _level) {}
	public virtual void LevelUp() {}
	public virtual void RankUp() {}
	public virtual void SetTarget() {}
	public virtual void SetTarget(Entity _target) {}
	public virtual void SetTarget0() {}
	public virtual void PowerUp() {}
	public virtual void PowerDown() {}
	public virtual void SetShootIntervalFactor(float _factor) {}

	public virtual float GetDamage(int _level) { return 0; }
	public virtual float GetDPS(int _level) { return 0; }
	public virtual float GetSpeed() { return 0; }
	public virtual int GetRange() { return 0; }

	public virtual void Shoot() {}
	public virtual void Fire() {}
	public virtual void LaunchMissle(Transform _target) {}
	public virtual bool CheckFang() { return false; }
	public virtual void LaunchFang(Transform _target) {}
	public virtual void LaunchBarrage() {}
	public virtual void LaunchBaozi() {}
}
