using UnityEngine;

/// <summary>
/// Shoot is called by the attack clip (MonkeyKingAttackAnimation): it sends the bullet out from
/// shootTransform.
/// </summary>
[System.Serializable]
public class MonkeyKingController : MonoBehaviour
{
	public MonkeyKingBullet bullet;
	public Transform shootTransform;

	public virtual void Shoot()
	{
		bullet.transform.position = shootTransform.position;
		bullet.alive = true;
		bullet.gameObject.SetActive(true);
	}
}
