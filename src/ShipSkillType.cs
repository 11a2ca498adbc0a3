// Armor is the one skill in src (ArmorController).
public enum ShipSkillType
{
	Armor
}
