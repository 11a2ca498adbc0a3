/*
 * Passes Shoot calls on this object through to the linked MonkeyKingController, and does nothing
 * when none is assigned.
 */
using UnityEngine;

[System.Serializable]
public class MonkeyKingAttackAnimation : MonoBehaviour {
	
	public MonkeyKingController monkeyKingController;
	
	public virtual void Start () {
	
	}
	
	public virtual void Update () {
	
	}
	
	public virtual void Shoot(){
		if(monkeyKingController != null)
			monkeyKingController.Shoot();
	}
}
