using System;

/// <summary>
/// A count of one item type: a recipe's ingredient, or one entry of a container's contents.
/// </summary>
[Serializable]
public class CraftingIngredient {
	public ItemType type;
	public int count;
}
