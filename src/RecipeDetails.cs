/*
 * Shows one recipe's icon, name and ingredient rows, and tints the craft button by whether
 * crafting is possible. Set must run before UpdateCount, Craft or CheckCanCraft, since they all
 * read recipe.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecipeDetails : MonoBehaviour {

	private static RecipeDetails _instance;
	public static RecipeDetails Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<RecipeDetails>();
			}
			return _instance;
		}
	}
	public Image icon;
	public Text Recname;
	public Image CraftButton;
	private IngredientItem[] _ingredients;
	/// <summary>
	/// Rows are found once among the children and cached, so their number is fixed after first use.
	/// </summary>
	public IngredientItem[] ingredients {
		get {
			if (_ingredients==null) {
				_ingredients = GetComponentsInChildren<IngredientItem>();
            }
			return _ingredients;
		}
	}
	
	public CraftingRecipe recipe;

	/// <summary>
	/// With 4 rows and 2 ingredients, rows 0 and 1 are shown and filled, and rows 2 and 3 are
	/// hidden.
	/// </summary>
	public void Set(CraftingRecipe rcp) {
        recipe = rcp;
        icon.sprite = ItemsSetup.Instance.GetItemSprite(rcp.result);
        Recname.text = ItemsSetup.Instance.GetName(rcp.result);
        for (int i = 0; i < ingredients.Length; i++) {
			if (i<rcp.ingredients.Length) {
                ingredients[i].gameObject.SetActive(true);
				ingredients[i].Set(rcp.ingredients[i]);
			} else {
                ingredients[i].gameObject.SetActive(false);
			}
		}
		if (!CheckCanCraft()) {
            CraftButton.color = Color.red;
        } else {
            CraftButton.color = Color.white;
		}
	}

	public void UpdateCount() {
		// Only the ingredients that have a row are shown and counted.
		for (int i = 0; i < recipe.ingredients.Length && i < ingredients.Length; i++) {
			ingredients[i].UpdateCount();
		}
	}

    /// <summary>
    /// canloot is read after CraftItem has run, and the bullet display is refreshed only when it is
    /// true.
    /// </summary>
    public void Craft() {
		if (CheckCanCraft()) {
            GameController.Instance.CraftItem(recipe);
            LANRIDORFlurry.Instance.pSetEventKeyVal("Craft Item",recipe.result.ToString());
            if (GameController.Instance.canloot)
                GameController.Instance.weaponController.UpdateBullet();
        }
    }

    /// <summary>
    /// Crafting needs a free backpack slot unless the result already has a stack there, and every
    /// ingredient must have a row that reports enough.
    /// </summary>
    public bool CheckCanCraft()
    {
        bool canCraft = true;
        if (GameController.Instance.playerData.InventorySize < GameController.Instance.playerData.InventoryMaxSize)
        {
            canCraft = true;
        }
        else
        {
            canCraft = false;
            if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(recipe.result))
            {
                canCraft = true;
            }
        }

        for (int i = 0; i < recipe.ingredients.Length; i++)
        {
            if (i >= ingredients.Length || !ingredients[i].isEnough)
            {
                canCraft = false;
                break;
            }
        }
        return canCraft;
    }
}
