using UnityEngine;

/// <summary>
/// Pooled shot. Reset puts it at a transform; it flies to its target at speed (straight ahead, the
/// transform's up, without one), hurts it on arrival and goes back to the pool (inactive), or is
/// destroyed then if toDestroy.
/// </summary>
[System.Serializable]
public class Bullet : MonoBehaviour
{
	public bool alive;
	public bool toDestroy;
	public WeaponFlag flag;
	public float damage;
	public float speed;
	public GameObject target;
	public float lifeTime = 2;

	private float lifeToggle;
	private Vector3 direction;

	public virtual void Reset(Transform t)
	{
		transform.position = t.position;
		transform.rotation = t.rotation;
		float z = t.eulerAngles.z * Mathf.Deg2Rad;
		direction = new Vector3(-Mathf.Sin(z), Mathf.Cos(z), 0);
		target = null;
		lifeToggle = 0;
		alive = true;
		gameObject.SetActive(true);
	}

	public virtual void Update()
	{
		if (!alive) return;
		float step = speed * TimerController.deltaTime;
		if (target != null && target.activeInHierarchy)
		{
			Vector3 dir = target.transform.position - transform.position;
			dir.z = 0;
			if (dir.magnitude <= step)
			{
				Hit();
				return;
			}
			direction = dir.normalized;
		}
		transform.position = transform.position + direction * step;

		lifeToggle += TimerController.deltaTime;
		if (lifeToggle >= lifeTime)
			BackToPool();
	}

	public virtual void Hit()
	{
		Entity.HurtTarget(target, flag, damage, HurtType.Normal, WeaponType.MachineGun);
		BackToPool();
	}

	public virtual void BackToPool()
	{
		alive = false;
		if (toDestroy)
			Destroy(gameObject);
		else
			gameObject.SetActive(false);
	}
}
