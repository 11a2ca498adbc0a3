/// <summary>
/// A single-value enum whose only member, Weapon, is also its default.
/// </summary>
public enum SubshipType
{
	Weapon
}
