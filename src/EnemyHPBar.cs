using UnityEngine;

/// <summary>
/// An enemy's HP bar: its x scale shows the HP fraction.
/// </summary>
[System.Serializable]
public class EnemyHPBar : MonoBehaviour
{
	public float value = 1;

	public virtual void SetValue(float _value)
	{
		value = Mathf.Clamp01(_value);
		Vector3 scale = transform.localScale;
		scale.x = value;
		transform.localScale = scale;
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}

	public virtual void Show()
	{
		gameObject.SetActive(true);
	}
}
