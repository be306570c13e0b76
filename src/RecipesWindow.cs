/*
 * Fills the recipe grid with one RecipeItem per recipe of the chosen list. The first recipe is
 * opened in RecipeDetails. Each button is tinted by whether the backpack holds the ingredients.
 * OnEnable filters by the player's current recList, while changeReclist filters by a list name
 * given as a string.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class RecipesWindow : MonoBehaviour {
	private static RecipesWindow _instance;
	
	public static RecipesWindow Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<RecipesWindow>();
			}
			return _instance;
		}
	}

	public GameObject recipeItemPrefab;

	public Color activeColor = Color.white;
	public Color inactiveColor = Color.gray;

	public List<RecipeItem> recipeItems;
	public Transform recipesGridTrf;
	private bool isStarted, isInitialized;
	
	public Sprite ActiveSprite;
	public Sprite inActiveSprite;
	
	public PlayerData pdata;
	
	void Start () {
        isStarted = true;
    }
		
	/// <summary>
	/// Only objects that hold a RecipeItem are destroyed; other children of the grid stay.
	/// </summary>
	public void DeleteChildrens (Transform tr) {
		RecipeItem[] items = tr.GetComponentsInChildren<RecipeItem>();
        foreach (RecipeItem item in items)
        {
            Destroy(item.gameObject);
        }
	}
	
	void OnEnable() {
		DeleteChildrens(recipesGridTrf);

        // The grid is rebuilt only once Start has run, so the first enable before Start builds
        // nothing.
        if (!isInitialized && isStarted) {
			recipeItems = new List<RecipeItem>();

            foreach (CraftingRecipe recipe in ItemsSetup.Instance.recipes) 
			{
			  // Only recipes from the player's current list get buttons; the label comes from the
			  // result's itemName.
			  if (recipe.recList == GameController.Instance.playerData.recList)
			  {
				RecipeItem newRI = Instantiate(recipeItemPrefab).GetComponent<RecipeItem>();

				newRI.craftingRecipe = recipe;
				newRI.transform.SetParent(recipesGridTrf, false);

                newRI.text.text = ItemsSetup.Instance.itemsDictionary[recipe.result].itemName;
				newRI.name = newRI.text.text+newRI.name;
				
				recipeItems.Add(newRI);
			  }
            }
        }
        if (recipeItems != null && recipeItems.Count > 0) {
            recipeItems.First ().ItemClick ();
        }
		UpdateAvailability();
	}
	
    public void changeReclist (string recipetype) 
	{   
		DeleteChildrens(recipesGridTrf);

        if (!isInitialized && isStarted) {
			recipeItems = new List<RecipeItem>();

            foreach (CraftingRecipe recipe in ItemsSetup.Instance.recipes) 
			{
			  // The list is matched by its name as text.
			  if (recipe.recList.ToString() == recipetype)
			  {
				RecipeItem newRI = Instantiate(recipeItemPrefab).GetComponent<RecipeItem>();

				newRI.craftingRecipe = recipe;
				newRI.transform.SetParent(recipesGridTrf, false);

                newRI.text.text = ItemsSetup.Instance.itemsDictionary[recipe.result].itemName;
				newRI.name = newRI.text.text+newRI.name;
				
				recipeItems.Add(newRI);
			  }
            }
        }
		
        if (recipeItems != null && recipeItems.Count > 0) {
            recipeItems.First ().ItemClick ();
        }
        
		UpdateAvailability();
	}
	
	/// <summary>
	/// An ingredient that is missing, or short, marks the recipe inactive. For example, needing 3
	/// Wood with 2 in the backpack.
	/// </summary>
	public void UpdateAvailability () {
		for (int i = 0; i < recipeItems.Count; i++) {
			bool available = true;
			foreach (CraftingIngredient ingredient in recipeItems[i].craftingRecipe.ingredients) {
				if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(ingredient.type))
				{
				    if (ingredient.count > InventoryBackpack.Instance.itemsDictionary[ingredient.type].count) 
					{
					  available=false;
					  break;
				    }
				}
				else
				{
				   available=false;
				   break;
				}
			}
			
			ColorBlock cb = recipeItems[i].button.colors;
			
			if (!available) {
			   cb.normalColor = inactiveColor;
			   cb.highlightedColor = cb.normalColor;
			}
			else
			{
				// The highlighted colour is set to match the normal one, so hovering never changes
				// the tint.
				cb.normalColor = activeColor;
				
				cb.highlightedColor = activeColor;
			}
			
			recipeItems[i].button.colors = cb;
			
		}
	}
}
