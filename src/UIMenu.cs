/// <summary>
/// A single-value enum whose only member, Base, is also its default.
/// </summary>
public enum UIMenu {
	Base
}
