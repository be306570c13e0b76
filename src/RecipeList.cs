/// <summary>
/// The place a recipe is crafted at: by hand, or at the workshop (BTableB), the chemistry table
/// (BTableA) or the weapon table (BTableW).
/// </summary>
public enum RecipeList {
	hands,
	workshop,
	chemistry,
	weapon
}
