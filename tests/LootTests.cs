/*
 * Checks gathering from world objects: entering one shows the loot button, LootTheItem takes the
 * item, and sources differ in whether they vanish, stay, give money, refill, or hide and return.
 * It also covers capacity limits for the backpack and for boxes, the box panel that pauses time,
 * journal lines that fade, and random rolls checked with several seeds or a large sample.
 * LootTheItem followed by a type name loots that type directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LootTests : Play
{
	[Fact]
	public void WalkingToLootShowsTheButtonAndLootingTakesTheItem()
	{
		Load();
		// Tree1 is removed after looting and the button hides again.
		Do("enter Tree1");
		Assert.True(Game.btnLoot.activeSelf);
		Do("GameController LootTheItem");
		Assert.Equal(1, Count(ItemType.Wood));
		Assert.Contains("You picked up a Wood", Game.lootJournal.text.text);
		Assert.Null(Find("Tree1"));
		Assert.False(Game.btnLoot.activeSelf);
	}

	[Fact]
	public void WaterStaysAndMoneyTreasureAddsScores()
	{
		Load();
		// Lake gives a Bottle each time and stays; Gold adds 500 to scores instead of an item and
		// is removed.
		Do("enter Lake", "GameController LootTheItem", "GameController LootTheItem");
		Assert.Equal(2, Count(ItemType.Bottle));
		Assert.NotNull(Find("Lake"));
		Do("exit Lake", "enter Gold", "GameController LootTheItem");
		Assert.Equal(500, Game.scores);
		Assert.Null(Find("Gold"));
		Assert.Equal(0, Count(ItemType.HealthPack));
	}

	[Fact]
	public void AFullBackpackTakesNoNewKind()
	{
		Load();
		Do("GameController LootTheItem Bottle");
		// Max size equals current size, so only kinds already held can be looted: Wood from Tree1
		// is refused while Tree1 and the button remain, another Bottle stacks to 2, and Iron logs
		// Can`t loot. Using both Bottles frees the slot, and then Iron fits.
		Data.InventoryMaxSize = Data.InventorySize;
		Do("enter Tree1", "GameController LootTheItem");
		Assert.NotNull(Find("Tree1"));
		Assert.True(Game.btnLoot.activeSelf);
		Do("GameController LootTheItem Bottle");
		Assert.Equal(0, Count(ItemType.Wood));
		Assert.Equal(2, Count(ItemType.Bottle));
		Do("GameController LootTheItem Iron");
		Assert.Contains("Can`t loot", Game.lootJournal.text.text);
		Do("Backpack/BottleItem ItemClick", "Backpack/BottleItem ItemClick", "GameController LootTheItem Iron");
		Assert.Equal(1, Count(ItemType.Iron));
	}

	[Fact]
	public void FishGivesAnItemOneTimeInFive()
	{
		Load();
		GameObject fish = Find("Fish");
		// 400 Fish copies are triggered and looted one by one; at one in five the expected 80 lies
		// inside the 50 to 110 range.
		GameObject[] all = Enumerable.Range(0, 400).Select(i => Object.Instantiate(fish)).ToArray();
		Frames(1);
		foreach (GameObject f in all)
		{
			EngineHost.Trigger(Find("FPSController"), f, true);
			Game.LootTheItem();
		}
		Assert.InRange(Count(ItemType.Fish), 50, 110);
	}

	[Fact]
	public void AContainerShowsItsContentsAndTakesAndGivesItems()
	{
		Load();
		Do("GameController LootTheItem Wood", "GameController LootTheItem HealthPack", "enter Box", "GameController LootTheItem");
		// Opening the box pauses time at timeScale 0 and lists its contents, 2 Meat and 1 Rope,
		// beside a view of the backpack.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Game.boxpanel.activeSelf);
		Assert.Equal(new[] { 2, 1 }, new[] { Count(Box_pack.Instance, ItemType.Meat), Count(Box_pack.Instance, ItemType.Rope) });
		Assert.Equal(new[] { 1, 0 }, new[] { Count(InventoryBackpackBox.Instance, ItemType.Wood), Count(InventoryBackpackBox.Instance, ItemType.HealthPack) });
		// Each click moves one item: one Meat into the backpack and the only Wood into the box.
		Do("BoxContents/MeatItem ItemClick", "BoxBackpack/WoodItem ItemClick");
		Assert.Equal(new[] { 1, 0 }, new[] { Count(ItemType.Meat), Count(ItemType.Wood) });
		// poot2backpack and closing write the box back to whatToLoot as Wood 1, Rope 1 and the
		// remaining Meat 1, restore timeScale 1 and empty Box_pack.
		Do("GameController poot2backpack", "FPSController CloseInventory");
		LootItem box = Get<LootItem>("Box");
		Assert.Equal("Wood1 Rope1 Meat1", string.Join(" ", box.whatToLoot.Select(c => c.type + "" + c.count)));
		Assert.False(Game.boxpanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Box_pack.Instance.itemsDictionary);
	}

	[Fact]
	public void ABoxTakesNoNewKindWhenFull()
	{
		Load();
		Do("GameController LootTheItem Wood", "enter Box", "GameController LootTheItem");
		// With the box full, Wood stays in the backpack; taking the Rope out frees a slot, and
		// then Wood goes in.
		Box_pack.Instance.MaxSize = Box_pack.Instance.CurrentSize;
		Do("BoxBackpack/WoodItem ItemClick");
		Assert.Equal(1, Count(ItemType.Wood));
		Assert.Equal(0, Count(Box_pack.Instance, ItemType.Wood));
		Do("BoxContents/RopeItem ItemClick", "BoxBackpack/WoodItem ItemClick");
		Assert.Equal(1, Count(Box_pack.Instance, ItemType.Wood));
	}

	[Fact]
	public void TheBoxBackpackViewFollowsTheGatheredCounters()
	{
		Load();
		Do("GameController LootTheItem Wood", "enter Box", "GameController LootTheItem");
		// Writing counterGathered directly and calling UpdateItemsCount makes the box view show 4
		// and 2 while the real backpack still holds 1 Wood; UpdateItemCount with -1 takes 4 to 3.
		Data.counterGathered[(int)ItemType.Wood] = 4;
		Data.counterGathered[(int)ItemType.Iron] = 2;
		Do("BoxBackpack UpdateItemsCount");
		Assert.Equal(new[] { 4, 2 }, new[] { Count(InventoryBackpackBox.Instance, ItemType.Wood), Count(InventoryBackpackBox.Instance, ItemType.Iron) });
		Assert.Equal(1, Count(ItemType.Wood));
		InventoryBackpackBox.Instance.UpdateItemCount(ItemType.Wood, -1);
		Assert.Equal(3, Count(InventoryBackpackBox.Instance, ItemType.Wood));
	}

	[Fact]
	public void AfterABoxVisitANewStackIsStillUsed()
	{
		Load();
		Do("GameController LootTheItem Bottle", "enter Box", "GameController LootTheItem", "GameController poot2backpack", "FPSController CloseInventory");
		// The Bottle stack is used up after the box visit; a newly looted Bottle can still be
		// clicked and used, ending at 0.
		Do("Backpack/BottleItem ItemClick", "GameController LootTheItem Bottle", "Backpack/BottleItem ItemClick");
		Assert.Equal(0, Count(ItemType.Bottle));
	}

	[Fact]
	public void JournalLinesFadeAndTheEmptyPanelHides()
	{
		Load();
		Do("GameController LootTheItem Wood");
		// Wood is logged at frame 0 and Stone at 75. At 225 both lines show, by 275 Wood has
		// faded, and by 325 the empty panel is hidden.
		Frames(75);
		Do("GameController LootTheItem Stone");
		Frames(150);
		Assert.Equal("You picked up a Wood\nYou picked up a Stone", Game.lootJournal.text.text.Replace("\r", "").Trim());
		Frames(50);
		Assert.Equal("You picked up a Stone", Game.lootJournal.text.text.Trim());
		Frames(50);
		Assert.False(Game.lootJournal.gameObject.activeSelf);
	}

	[Fact]
	public void LootSourcesRollRefreshAndComeBack()
	{
		CraftingIngredient[] rolled = { };
		// Seeds are tried from 2 upward until the Crate rolls at least one positive count, since
		// every count can come out zero.
		for (int seed = 2; rolled.Length == 0; seed++)
		{
			UnityEngine.Random.InitState(seed);
			Load();
			rolled = Get<LootItem>("Crate").whatToLoot.Where(c => c.count > 0).ToArray();
		}
		foreach (CraftingIngredient c in rolled)
		{
			// Each rolled entry is 1 or 2, never HealthPack, and only of using type None or Eat.
			Assert.InRange(c.count, 1, 2);
			Assert.NotEqual(ItemType.HealthPack, c.type);
			Assert.Contains(ItemsSetup.Instance.itemsDictionary[c.type].usingType, new[] { ItemUsingType.None, ItemUsingType.Eat });
		}
		LootItem refreshing = Get<LootItem>("Crate");
		// With canLoot cleared, the Crate comes back between 200 and 300 frames later.
		refreshing.canLoot = false;
		Frames(200);
		Assert.False(refreshing.canLoot);
		Frames(100);
		Assert.True(refreshing.canLoot);
		// Flower hides when looted and can be looted again 101 frames later.
		Do("enter Flower", "GameController LootTheItem");
		Assert.False(Find("Flower").activeSelf);
		Frames(101);
		Do("enter Flower", "GameController LootTheItem");
		Assert.Equal(2, Count(ItemType.Flower));
	}
}
