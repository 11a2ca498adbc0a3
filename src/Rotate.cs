using UnityEngine;

/// <summary>
/// Turns its transform about z at speed degrees per second.
/// </summary>
[System.Serializable]
public class Rotate : MonoBehaviour
{
	public float speed;

	public virtual void Update()
	{
		Vector3 angle = transform.eulerAngles;
		angle.z += speed * TimerController.deltaTime;
		transform.eulerAngles = angle;
	}
}
