using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One ingredient row of RecipeDetails: its icon and the backpack's count against the count needed.
/// </summary>
public class IngredientItem : MonoBehaviour {
	public CraftingIngredient ingredient;
	public bool isEnough;

	public void Set (CraftingIngredient ing) {
		ingredient = ing;
		GetComponentInChildren<Image>().sprite = ItemsSetup.Instance.GetItemSprite(ing.type);
		UpdateCount();
	}

	public void UpdateCount () {
		int have = 0;
		if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(ingredient.type)) {
			have = InventoryBackpack.Instance.itemsDictionary[ingredient.type].count;
		}
		isEnough = have >= ingredient.count;
		GetComponentInChildren<Text>().text = have + "/" + ingredient.count;
	}
}
