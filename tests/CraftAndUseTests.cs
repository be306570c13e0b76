/*
 * Drives the game scene through text commands to check crafting, cooking, eating, wearing clothes,
 * equipping weapons, the hot panel and building. Each test loads a fresh scene through Play, fills
 * the backpack with Give, issues UI commands with Do, then reads counts, colors and texts from the
 * singleton instances. Order matters: the inventory panel is activated before any item click, and
 * frames are advanced before reading text that is only expected to change after a frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CraftAndUseTests : Play
{
	/// <summary>
	/// Loots each type once through LootTheItem, so repeating a type, as in Give(Meat, Meat), adds
	/// two to that stack.
	/// </summary>
	static void Give(params ItemType[] types)
	{
		foreach (ItemType t in types) Game.LootTheItem(t);
	}

	[Fact]
	public void CraftingUsesTheIngredientsAndAddsTheResult()
	{
		Load();
		Give(ItemType.Wood, ItemType.Stone);
		Do("InventoryPanel SetActive true");
		RecipesWindow window = RecipesWindow.Instance;
		// Later asserts index into this list, so its order matters: index 1 is Club and index 3 is
		// Bow.
		Assert.Equal("Campfire Club Rope Bow Arrow BTableB", string.Join(" ", window.recipeItems.Select(r => r.craftingRecipe.result)));
		// With only Wood and Stone held, Bow is expected grey, while Club turns white once
		// clicked.
		Assert.Equal(Color.gray, window.recipeItems[3].button.colors.normalColor);
		Do("RecipesWindow/Recipes/ClubRecipeItem ItemClick");
		Assert.Equal(Color.white, window.recipeItems[1].button.colors.normalColor);
		Assert.Equal("Club", RecipeDetails.Instance.Recname.text);
		Assert.Equal("1/1", Get<Text>("Ingredient1/Count").text);
		Assert.False(Find("Ingredient3").activeSelf);
		Assert.Equal(Color.white, RecipeDetails.Instance.CraftButton.color);
		// Output captures console text written during the command, so the craft message can be
		// checked.
		Assert.Contains("Craft Item: Club", Output("RecipeDetails Craft"));
		// Club uses one Wood and one Stone: held counts go from 0/1/1 to 1/0/0.
		Assert.Equal(new[] { 1, 0, 0 }, new[] { Count(ItemType.Club), Count(ItemType.Wood), Count(ItemType.Stone) });
		// The details panel shows the new held count after crafting, dropping from 1 to 0.
		Assert.Equal("0/1", Get<Text>("Ingredient1/Count").text);
	}

	[Fact]
	public void CraftingIsBlockedWithoutIngredientsOrRoomForANewKind()
	{
		Load();
		Give(ItemType.Wood, ItemType.Stone);
		// The hands list is chosen first so that the Campfire recipe item is present to click.
		Do("InventoryPanel SetActive true", "RecipesWindow changeReclist hands", "RecipesWindow/Recipes/CampfireRecipeItem ItemClick");
		// With one Wood and one Stone, Campfire is shown red and Craft adds nothing.
		Assert.Equal(Color.red, RecipeDetails.Instance.CraftButton.color);
		Do("RecipeDetails Craft");
		Assert.Equal(0, Count(ItemType.Campfire));
		Give(ItemType.Wood);
		// Capping max size at the current size leaves no slot for a kind not yet held, so Campfire
		// is refused even with two Wood and one Stone, which stay as they were.
		Data.InventoryMaxSize = Data.InventorySize;
		Do("RecipesWindow/Recipes/CampfireRecipeItem ItemClick", "RecipeDetails Craft");
		Assert.Equal(new[] { 0, 2, 1 }, new[] { Count(ItemType.Campfire), Count(ItemType.Wood), Count(ItemType.Stone) });
		CraftingIngredient wood = new CraftingIngredient { type = ItemType.Wood, count = 1 };
		// Four separate Wood entries against two Wood held keep the button red.
		RecipeDetails.Instance.Set(new CraftingRecipe { result = ItemType.Rope, ingredients = new[] { wood, wood, wood, wood } });
		Assert.Equal(Color.red, RecipeDetails.Instance.CraftButton.color);
		Do("RecipesWindow changeReclist workshop");
		Assert.Equal("BWall BBed Axe", string.Join(" ", RecipesWindow.Instance.recipeItems.Select(r => r.craftingRecipe.result)));
		// One EnterCloseCraft and two CloseCraft calls must log exactly one enter and one close,
		// so the second close logs nothing.
		string log = Output("GameController EnterCloseCraft true", "GameController CloseCraft", "GameController CloseCraft");
		Assert.Equal(1, log.Split('\n').Count(l => l.Contains("Enter Craft")));
		Assert.Equal(1, log.Split('\n').Count(l => l.Contains("Close Craft")));
	}

	[Fact]
	public void CookingFriesMeatOnlyWhileCanCookIsSet()
	{
		Load();
		Give(ItemType.Meat, ItemType.Meat);
		// With canCook false, Cook leaves both Meat; once it is true, one Cook turns exactly one
		// Meat into FriedMeat and starts the fry sound.
		Game.canCook = false;
		Do("GameController Cook");
		Assert.Equal(2, Count(ItemType.Meat));
		Game.canCook = true;
		Do("GameController Cook");
		Assert.Equal(new[] { 1, 1 }, new[] { Count(ItemType.Meat), Count(ItemType.FriedMeat) });
		Assert.True(Game.sndFry.isPlaying);
	}

	[Fact]
	public void EatingRaisesTheStats()
	{
		Load();
		Give(ItemType.FriedMeat);
		// Starting both at 50, one FriedMeat is expected to raise fulness by 30 to 80 and health
		// by 10 to 60, and to be used up.
		Data.fulnessCurrent = 50;
		Data.healthCurrent = 50;
		Do("InventoryPanel SetActive true", "Backpack/FriedMeatItem ItemClick");
		Assert.Equal(new[] { 80f, 60f }, new[] { Data.fulnessCurrent, Data.healthCurrent });
		Assert.True(Game.sndEat.isPlaying);
		Assert.Equal(0, Count(ItemType.FriedMeat));
	}

	[Fact]
	public void ClothesGoOnePerSlot()
	{
		Load();
		Give(ItemType.YBody, ItemType.YBody, ItemType.YHands);
		// YBody is clicked twice but only one goes on the Body slot, so one YBody stays in the
		// backpack.
		Do("InventoryPanel SetActive true", "Backpack/YBodyItem ItemClick", "Backpack/YBodyItem ItemClick", "Backpack/YHandsItem ItemClick");
		Assert.Equal("YBody", Game.Body.SlotImage.sprite.name);
		Assert.Equal("YHands", Game.Hands.SlotImage.sprite.name);
		Assert.Equal(1, Count(ItemType.YBody));
		// These values are expected with both Body and Hands worn.
		Assert.Equal(new[] { 120f, 140f, 7f }, new[] { Data.healthMax, Data.warmmax, Data.WarmResistance });
	}

	[Fact]
	public void EquippingAWeaponReplacesTheOneBeforeAndShowsItsAmmo()
	{
		Load();
		Give(ItemType.Bow, ItemType.Arrow, ItemType.Arrow, ItemType.Arrow);
		Do("InventoryPanel SetActive true", "Backpack/BowItem ItemClick");
		// The equipped dictionary holds Bow alone, so the earlier weapon has been replaced.
		Assert.Equal(new[] { ItemType.Bow }, InventoryEquipped.Instance.itemsDictionary.Keys.ToArray());
		Assert.Equal(ItemType.Bow, Data.typeofitem);
		// WeaponStats is read only after a frame; crafting one more Arrow is expected to raise its
		// second number from 2 to 3.
		Frames(1);
		Assert.Equal("1 / 2", Data.WeaponStats.text);
		// The Arrow recipe is opened before its ingredients are given; the later stats text shows
		// that Craft still succeeds.
		Do("RecipesWindow/Recipes/ArrowRecipeItem ItemClick");
		Give(ItemType.Wood, ItemType.Flint);
		Do("RecipeDetails Craft", "frames 1");
		Assert.Equal("1 / 3", Data.WeaponStats.text);
	}

	[Fact]
	public void AStackOnTheHotPanelFollowsTheBackpack()
	{
		Load();
		Give(ItemType.Fish);
		// The drop command moves the Fish stack onto the hot panel; later loot into the backpack
		// is mirrored there, 1 + 2 = 3, and using one from the hot panel lowers both counts to 2.
		Do("InventoryPanel SetActive true", "drop Backpack/FishItem HotPanel");
		Give(ItemType.Fish, ItemType.Fish);
		Assert.Equal(3, Count(InventoryHotPanel.Instance, ItemType.Fish));
		Do("HotPanel/FishItem ItemClick");
		Assert.Equal(2, Count(InventoryHotPanel.Instance, ItemType.Fish));
		Assert.Equal(2, Count(ItemType.Fish));
	}

	[Fact]
	public void BuildingPlacesTheObjectInFrontOfThePlayerAndUsesTheItem()
	{
		Load();
		Give(ItemType.Campfire);
		Do("InventoryPanel SetActive true", "Backpack/CampfireItem ItemClick");
		// Clicking Campfire closes the inventory and shows the build button at full scale.
		Assert.Equal(Vector3.one.ToString(), Game.btnCreator.transform.localScale.ToString());
		Assert.False(Game.inventorypanel.activeSelf);
		Frames(1);
		// After one frame the preview named CampfireBuilt is expected at (0, 0, 3).
		Assert.Equal("(0.0, 0.0, 3.0)", Position("CampfireBuilt").ToString());
		// Entering Tree1 after Build leaves the campfire where it was placed, uses up the item and
		// hides the slider at zero scale.
		Do("Creator Build", "enter Tree1", "frames 1");
		Assert.Equal("(0.0, 0.0, 3.0)", Position("CampfireBuilt").ToString());
		Assert.Equal(0, Count(ItemType.Campfire));
		Assert.Equal(Vector3.zero.ToString(), Game.Slider.transform.localScale.ToString());
	}
}
