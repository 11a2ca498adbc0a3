using UnityEngine;
using System.Collections;

/// <summary>
/// A cover, child of the camera, that slides across the view to hide a change of screen.
/// </summary>
public class CameraFade : MonoBehaviour {

	static CameraFade instance;

	public static CameraFade Instance ()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(CameraFade)) as CameraFade;
		return instance;
	}

	public float slideTime = 0.5f;
	// Local x of the cover off screen: it comes in from the right and leaves to the left.
	public float slideWidth = 20f;

	/// <summary>
	/// Slides the cover in, sends method to target behind it, then slides the cover out.
	/// </summary>
	public virtual void SlideTo (GameObject target, string method)
	{
		StartCoroutine(Slide(target, method));
	}

	public virtual IEnumerator Slide (GameObject target, string method)
	{
		float t = 0;
		while (t < slideTime)
		{
			t += Time.deltaTime;
			SetX(Mathf.Lerp(slideWidth, 0, t / slideTime));
			yield return null;
		}
		target.SendMessage(method);
		t = 0;
		while (t < slideTime)
		{
			t += Time.deltaTime;
			SetX(Mathf.Lerp(0, -slideWidth, t / slideTime));
			yield return null;
		}
	}

	void SetX (float x)
	{
		Vector3 pos = transform.localPosition;
		pos.x = x;
		transform.localPosition = pos;
	}
}
