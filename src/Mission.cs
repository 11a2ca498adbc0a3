/// <summary>
/// A mission's cleared flag, false when created, which SetClear overwrites.
/// </summary>
[System.Serializable]
public class Mission {

	public bool isClear;

	public virtual void SetClear (bool clear)
	{
		isClear = clear;
	}
}
