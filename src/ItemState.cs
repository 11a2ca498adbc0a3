/// <summary>
/// Whether a weapon, ship or ship skill is still locked or has been bought.
/// </summary>
public enum ItemState
{
	Locked,
	Bought
}
