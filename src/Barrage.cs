using UnityEngine;

/// <summary>
/// Pooled shot of the barrage launcher; ent.alive tells whether it is in flight. It flies at
/// barrageSpeed to the point set by SetTargetPos and explodes there, hurting every enemy (the
/// player, for flag Enemy) within explosionRadius; then it goes back to the pool (inactive), or is
/// destroyed if toDestroy.
/// </summary>
[System.Serializable]
public class Barrage : MonoBehaviour
{
	public Entity ent;
	public bool toDestroy;
	public WeaponFlag flag;
	public int explosionDamage;
	public float barrageSpeed;
	public float explosionRadius = 60;

	private Vector3 targetPos;

	public virtual void Awake()
	{
		ent = GetComponent(typeof(Entity)) as Entity;
		ent.alive = false;
	}

	public virtual void Reset(Transform t)
	{
		transform.position = t.position;
		transform.rotation = t.rotation;
		targetPos = t.position;
		ent.alive = true;
		gameObject.SetActive(true);
	}

	public virtual void SetTargetPos(Vector3 pos)
	{
		targetPos = pos;
	}

	public virtual void Update()
	{
		if (!ent.alive) return;
		Vector3 dir = targetPos - transform.position;
		dir.z = 0;
		float step = barrageSpeed * TimerController.deltaTime;
		if (dir.magnitude <= step)
		{
			transform.position = new Vector3(targetPos.x, targetPos.y, transform.position.z);
			Explode();
			BackToPool();
			return;
		}
		transform.position = transform.position + dir.normalized * step;
	}

	public virtual void Explode()
	{
		Collider[] colliders = Physics.OverlapSphere(transform.position, explosionRadius);
		foreach (Collider col in colliders)
		{
			if (col.CompareTag(flag == WeaponFlag.Player ? "Enemy" : "Player"))
				Entity.HurtTarget(col.gameObject, flag, explosionDamage, HurtType.Explosion, WeaponType.BarrageLauncher);
		}
	}

	public virtual void BackToPool()
	{
		ent.alive = false;
		if (toDestroy)
			Destroy(gameObject);
		else
			gameObject.SetActive(false);
	}
}
