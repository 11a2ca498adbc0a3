using UnityEngine;

/// <summary>
/// A bomb a boss drops on a cat slot: it falls to the slot at speed, explodes there and is gone.
/// </summary>
[System.Serializable]
public class DropBomb : MonoBehaviour
{
	public float speed = 600;
	public GameObject explosion;
	public Transform target;

	public virtual void Drop(Transform _target)
	{
		target = _target;
	}

	public virtual void Update()
	{
		if (target == null) return;
		Vector3 dir = target.position - transform.position;
		dir.z = 0;
		float step = speed * TimerController.deltaTime;
		if (dir.magnitude <= step)
		{
			if (explosion != null)
				Instantiate(explosion, target.position, Quaternion.identity);
			Destroy(gameObject);
			return;
		}
		transform.position = transform.position + dir.normalized * step;
	}
}
