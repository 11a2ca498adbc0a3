using UnityEngine;

/// <summary>
/// A cat slot of the player's ship.
/// </summary>
[System.Serializable]
public class EquipSlot : MonoBehaviour
{
}
