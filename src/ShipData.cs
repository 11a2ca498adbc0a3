/// <summary>
/// A ship's item state and level; Levelup adds one with no upper bound.
/// </summary>
[System.Serializable]
public class ShipData
{
	public ItemState itemState;
	public int level;
	
	public virtual void SetLevel(int _level)
	{
		level = _level;
	}
	
	public virtual void Levelup()
	{
		level++;
	}
}
