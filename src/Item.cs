/// <summary>
/// An empty serializable type that the bag and ItemInfo hold.
/// </summary>
[System.Serializable]
public class Item
{
}
