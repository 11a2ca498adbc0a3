using UnityEngine;

/// <summary>
/// Frame times for game code: deltaTime is game time (stops with Time.timeScale), realDeltaTime
/// is real time.
/// </summary>
public class TimerController : MonoBehaviour
{
	public static float deltaTime
	{
		get { return Time.deltaTime; }
	}

	public static float realDeltaTime
	{
		get { return Time.unscaledDeltaTime; }
	}
}
