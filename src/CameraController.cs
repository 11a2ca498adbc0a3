using UnityEngine;

/// <summary>
/// Moves and shakes the camera; each menu sits at a fixed point of the scene.
/// </summary>
public class CameraController : MonoBehaviour {

	static CameraController instance;

	public static CameraController Instance ()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(CameraController)) as CameraController;
		return instance;
	}

	// One position per UIMenu value, in the enum's order.
	public Vector3[] menuPositions;

	public float shakeAmount;
	public float shakeTime;

	Vector3 basePosition;

	/// <summary>
	/// The camera keeps its own z.
	/// </summary>
	public virtual void MoveToTarget (Vector3 target)
	{
		basePosition = new Vector3(target.x, target.y, transform.position.z);
		transform.position = basePosition;
	}

	public virtual void MoveToMenu (UIMenu menu)
	{
		MoveToTarget(menuPositions[(int)menu]);
	}

	/// <summary>
	/// Jolts the camera up to amount in x and y for duration seconds, then puts it back.
	/// </summary>
	public virtual void ShakeCamera (float amount, float duration)
	{
		if (shakeTime <= 0)
			basePosition = transform.position;
		shakeAmount = amount;
		shakeTime = duration;
	}

	public virtual void Update ()
	{
		if (shakeTime > 0)
		{
			shakeTime -= Time.deltaTime;
			if (shakeTime > 0)
				transform.position = basePosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
			else
				transform.position = basePosition;
		}
	}
}
