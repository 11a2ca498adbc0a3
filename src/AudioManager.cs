/*
 * Plays clips through one of two sources with PlayOneShot, so a new clip does not cut off a clip
 * already playing. A null clip or an unassigned source makes the call do nothing. Instance looks
 * up the scene's copy on first use and keeps it.
 */
using UnityEngine;

/// <summary>
/// Plays sound effects and other sounds through two audio sources.
/// </summary>
[System.Serializable]
public class AudioManager : MonoBehaviour
{
	static AudioManager instance;
	public static AudioManager Instance()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
		return instance;
	}

	public AudioSource sfxSource;
	public AudioSource soundSource;
	public AudioClip upgradeClip;
	public AudioClip beatClip;

	public virtual void PlaySFX(AudioClip clip)
	{
		if (clip != null && sfxSource != null)
			sfxSource.PlayOneShot(clip);
	}

	public virtual void PlaySound(AudioClip clip)
	{
		if (clip != null && soundSource != null)
			soundSource.PlayOneShot(clip);
	}
}
