/*
 * A serializable recipe: the item it makes, its ingredient counts, and its recipe list.
 */
using System;

[Serializable]
public class CraftingRecipe {
	public ItemType result;
	public CraftingIngredient[] ingredients;
	public RecipeList recList;
}
