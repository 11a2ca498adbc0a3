using UnityEngine;

/// <summary>
/// The player's ship: its HP (filled from maxHP at Start) and its armor.
/// </summary>
[System.Serializable]
public class Ship : MonoBehaviour
{
	public float maxHP = 200;
	public float HP;
	public Armor armor = new Armor();

	public virtual void Start()
	{
		HP = maxHP;
	}
}
