using UnityEngine;

/// <summary>
/// Small tweens iTween lacks. FadeTo adds a TweenHelper to the target that fades the alpha of
/// its exSprite to alpha over time seconds, then removes itself.
/// </summary>
public class TweenHelper : MonoBehaviour
{
	public static void FadeTo(GameObject target, float time, float alpha)
	{
		TweenHelper old = target.GetComponent(typeof(TweenHelper)) as TweenHelper;
		if (old != null)
			Destroy(old);
		TweenHelper fade = target.AddComponent<TweenHelper>();
		fade.sprite = target.GetComponent(typeof(exSprite)) as exSprite;
		fade.time = time;
		fade.alpha = alpha;
		if (fade.sprite != null)
			fade.from = fade.sprite.color.a;
	}

	public exSprite sprite;
	public float time;
	public float alpha;
	public float from;
	private float toggle;

	public virtual void Update()
	{
		toggle += TimerController.deltaTime;
		float t = time > 0 ? Mathf.Clamp01(toggle / time) : 1;
		if (sprite != null)
		{
			Color color = sprite.color;
			color.a = Mathf.Lerp(from, alpha, t);
			sprite.color = color;
		}
		if (t >= 1)
			Destroy(this);
	}
}
