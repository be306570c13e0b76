/// <summary>
/// What clicking an item does: Eat, Wear, Equip and Build use it; Poot puts it into the open box.
/// </summary>
public enum ItemUsingType {
	None,
	Eat,
	Wear,
	Equip,
	Build,
	Poot
}
