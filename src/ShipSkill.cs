using UnityEngine;

/// <summary>
/// Base of the ship skills (ArmorController); itemName is the item the skill is bought as, and
/// Open turns the skill on.
/// </summary>
[System.Serializable]
public class ShipSkill : MonoBehaviour
{
	public string itemName;

	public virtual void Awake()
	{
	}

	public virtual void Open()
	{
	}
}
