using UnityEngine;

/// <summary>
/// Holds the beam weapons that BeamAnimationReceiver fires from animation events.
/// </summary>
[System.Serializable]
public class BeamWeaponController : MonoBehaviour
{
	public BeamWeapon[] beamWeapons;
}
