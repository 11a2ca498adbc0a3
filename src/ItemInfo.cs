/// <summary>
/// A serializable wrapper around one Item; Database keeps an array of these.
/// </summary>
[System.Serializable]
public class ItemInfo
{
	public Item item;
}
