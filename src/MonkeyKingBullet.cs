using UnityEngine;

/// <summary>
/// The monkey king's shot; it hides itself once it is no longer alive (MonkeyAnimHelper.ToDestroy).
/// </summary>
[System.Serializable]
public class MonkeyKingBullet : MonoBehaviour
{
	public bool alive;

	public virtual void Update()
	{
		if (!alive)
			gameObject.SetActive(false);
	}
}
