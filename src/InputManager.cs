using UnityEngine;

/// <summary>
/// Player input hub: the ship's cat slots and the back-button handler.
/// </summary>
[System.Serializable]
public class InputManager : MonoBehaviour
{
	static InputManager instance;
	public static InputManager Instance()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(InputManager)) as InputManager;
		return instance;
	}

	public EquipSlot[] catSlots;
	public System.Action backFunction;

	/// <summary>
	/// A random active cat slot, or null when none is active.
	/// </summary>
	public virtual EquipSlot GetCatSlot()
	{
		int count = 0;
		for (int i = 0; i < catSlots.Length; i++)
			if (catSlots[i] != null && catSlots[i].gameObject.activeInHierarchy) count++;
		if (count == 0) return null;

		int pick = Random.Range(0, count);
		for (int i = 0; i < catSlots.Length; i++)
		{
			if (catSlots[i] != null && catSlots[i].gameObject.activeInHierarchy)
			{
				if (pick == 0) return catSlots[i];
				pick--;
			}
		}
		return null;
	}

	public virtual void ClearBackFunction()
	{
		backFunction = null;
	}
}
