using UnityEngine;

/// <summary>
/// Pooled fang of the funnel cat; ent.alive tells whether it is out. It flies at speed to its
/// target, hurts it on arrival, flies back home and then goes back to the pool (inactive), or is
/// destroyed then if toDestroy. A target that is gone sends it home at once.
/// </summary>
[System.Serializable]
public class Fang : MonoBehaviour
{
	public Entity ent;
	public bool toDestroy;
	public WeaponFlag flag;
	public int damage;
	public float speed = 600;
	public Transform myTransform;

	private Transform home;
	private Transform target;
	private bool returning;

	public virtual void Awake()
	{
		myTransform = transform;
		ent = GetComponent(typeof(Entity)) as Entity;
		ent.alive = false;
	}

	public virtual void Reset(Transform t)
	{
		myTransform.position = t.position;
		myTransform.rotation = t.rotation;
		target = null;
		returning = false;
		ent.alive = true;
		gameObject.SetActive(true);
	}

	public virtual void SetHome(Transform t)
	{
		home = t;
	}

	public virtual void SetTarget(Transform t)
	{
		target = t;
	}

	public virtual void Update()
	{
		if (!ent.alive) return;
		if (!returning)
		{
			if (target == null || !target.gameObject.activeInHierarchy)
				returning = true;
			else if (MoveTo(target.position))
			{
				Hit();
				returning = true;
			}
			return;
		}
		if (home == null || MoveTo(home.position))
			BackToPool();
	}

	/// <summary>
	/// One frame's step toward pos; true once it is there.
	/// </summary>
	public virtual bool MoveTo(Vector3 pos)
	{
		Vector3 dir = pos - myTransform.position;
		dir.z = 0;
		float step = speed * TimerController.deltaTime;
		if (dir.magnitude <= step)
		{
			myTransform.position = new Vector3(pos.x, pos.y, myTransform.position.z);
			return true;
		}
		myTransform.position = myTransform.position + dir.normalized * step;
		return false;
	}

	public virtual void Hit()
	{
		Entity.HurtTarget(target.gameObject, flag, damage, HurtType.Normal, WeaponType.Funnel);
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
