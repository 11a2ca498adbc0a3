/*
 * Firing plays the beam sound, starts both sprite animations from their defaults, then resets the
 * beam.
 */
using UnityEngine;

public class BeamWeapon : MonoBehaviour 
{
		public Beam beam;
		public exSpriteAnimation beamHalo;
		public exSpriteAnimation beamAnimation;
		public AudioClip beamClip;

		public void Fire()
		{
				AudioManager.Instance().PlaySFX(beamClip);
				beamHalo.PlayDefault();	
				beamAnimation.PlayDefault();
				beam.Reset();
		}
}
