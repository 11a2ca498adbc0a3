/*
 * Lets another component end the linked bullet by clearing its alive flag.
 */
using UnityEngine;

[System.Serializable]
public class MonkeyAnimHelper : MonoBehaviour {
	
	public MonkeyKingBullet bullet;
	
	public virtual void ToDestroy () {
		bullet.alive = false;
	}
	
	public virtual void Update () {
	
	}
}
