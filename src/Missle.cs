using UnityEngine;

/// <summary>
/// Pooled homing missile; ent.alive tells whether it is in flight. It steers its entity's velocity
/// at the target, hurts it on arrival and goes back to the pool, or is destroyed then if
/// toDestroy.
/// </summary>
[System.Serializable]
public class Missle : MonoBehaviour
{
	public Entity ent;
	public bool toDestroy;
	public WeaponFlag flag;
	public float damage;
	public float speed = 800;
	public float lifeTime = 4;

	private Transform target;
	private float lifeToggle;

	public virtual void Awake()
	{
		ent = GetComponent(typeof(Entity)) as Entity;
		ent.alive = false;
	}

	public virtual void Reset(Transform t)
	{
		transform.position = t.position;
		transform.rotation = t.rotation;
		float z = t.eulerAngles.z * Mathf.Deg2Rad;
		ent.velocity = new Vector3(-Mathf.Sin(z), Mathf.Cos(z), 0) * speed;
		ent.velocityOff = false;
		target = null;
		lifeToggle = 0;
		ent.alive = true;
		gameObject.SetActive(true);
	}

	public virtual void SetTarget(Transform t)
	{
		target = t;
	}

	public virtual void Update()
	{
		if (!ent.alive) return;
		if (target != null && target.gameObject.activeInHierarchy)
		{
			Vector3 dir = target.position - transform.position;
			dir.z = 0;
			if (dir.magnitude <= speed * TimerController.deltaTime)
			{
				Hit();
				return;
			}
			ent.velocity = dir.normalized * speed;
		}

		lifeToggle += TimerController.deltaTime;
		if (lifeToggle >= lifeTime)
			BackToPool();
	}

	public virtual void Hit()
	{
		Entity.HurtTarget(target.gameObject, flag, damage, HurtType.Normal, WeaponType.MissleLauncher);
		BackToPool();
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
