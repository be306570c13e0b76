/*
 * Checks what a game scene load does with PlayerPrefs: a first run, restoring keys written
 * directly, saving then reloading, XP levels, the day cycle, replay after a loss or a win, and
 * returning to the menu. Many tests read or write pref keys by name, so these names must match the
 * ones the game uses.
 */
using UnityEngine;
using Xunit;

public class StartAndSaveTests : Play
{
	[Fact]
	public void StartOnAFirstRunGivesFistsAndShowsTheIntro()
	{
		// Deleting the tutor_ key set by Play makes this a first run.
		PlayerPrefs.DeleteAll();
		Load();
		Assert.Equal(1, Count(ItemType.Fists));
		Assert.True(InventoryEquipped.Instance.itemsDictionary.ContainsKey(ItemType.Fists));
		Assert.True(Game.intro.activeSelf);
		Assert.False(Game.ScreenGameGUI.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("tutor_"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void StartRestoresASavedGame()
	{
		PlayerPrefs.SetInt("playerXP", 200);
		PlayerPrefs.SetInt("playerLVL", 3);
		PlayerPrefs.SetInt("scores", 40);
		PlayerPrefs.SetInt("Day", 4);
		PlayerPrefs.SetFloat("daytime", 0.5f);
		PlayerPrefs.SetInt("item" + (int)ItemType.Wood, 3);
		// Every position and rotation key is 5 except PRY at 90; the position is still expected at
		// (5, 7, 5).
		foreach (string k in new[] { "PPX", "PPY", "PPZ", "PRX", "PRY", "PRZ" }) PlayerPrefs.SetInt(k, k == "PRY" ? 90 : 5);
		PlayerPrefs.SetString("body", "YBody");
		PlayerPrefs.SetInt("Mapa2", 1);
		Load();
		// At level 3 the thresholds are 375 and 150; at level 2 they are 150 and 75, as the XP
		// test shows.
		Assert.Equal(new[] { 200, 3, 375, 150, 40, 4 }, new[] { Game.playerXP, Game.playerLVL, Game.playerXPtogetLVL, Game.playerXPtogetLVLprev, Game.scores, Game.Day });
		Assert.InRange(Game.daynight.time, 0.5f, 0.501f);
		Assert.Equal(3, Count(ItemType.Wood));
		Assert.Equal("(5.0, 7.0, 5.0)", Position("FPSController").ToString());
		Assert.Equal(90, Find("FPSController").transform.rotation.eulerAngles.y);
		Assert.Equal("YBody", Game.Body.SlotImage.sprite.name);
		Assert.Equal(120, Data.healthMax);
		Assert.True(Game.PMapa[0].activeSelf);
		Assert.False(Game.PMapa[1].activeSelf);
		Assert.False(Game.intro.activeSelf);
	}

	[Fact]
	public void SaveIsRestoredByTheNextStart()
	{
		Load();
		// Wearing YBody takes it out of the backpack, and it comes back in the Body slot; after
		// entering Bed, the player is expected to load at (-10, 2, 0).
		Do("GameController LootTheItem Wood", "GameController LootTheItem YBody", "Backpack/YBodyItem ItemClick", "enter Bed", "GameController PlayerXPAdd 80");
		Game.daynight.time = 0.4f;
		Game.Day = 3;
		Do("GameController SaveAllItems");
		Load();
		Assert.Equal(1, Count(ItemType.Wood));
		Assert.Equal(0, Count(ItemType.YBody));
		Assert.Equal("YBody", Game.Body.SlotImage.sprite.name);
		Assert.Equal(new[] { 80, 2, 3 }, new[] { Game.playerXP, Game.playerLVL, Game.Day });
		Assert.InRange(Game.daynight.time, 0.4f, 0.401f);
		Assert.Equal("(-10.0, 2.0, 0.0)", Position("FPSController").ToString());
	}

	[Fact]
	public void XPReachingTheThresholdRaisesOneLevel()
	{
		Load();
		// 74 XP stays at level 1; adding 1000 raises only one level, to 2, with thresholds 150 and
		// 75.
		Do("GameController PlayerXPAdd 74");
		Assert.Equal(1, Game.playerLVL);
		string log = Output("GameController PlayerXPAdd 1000");
		Assert.Equal(new[] { 2, 150, 75 }, new[] { Game.playerLVL, Game.playerXPtogetLVL, Game.playerXPtogetLVLprev });
		Assert.Contains("Reach XP : Level2", log);
	}

	[Fact]
	public void DayAndNightRunAndANewDayCounts()
	{
		Load();
		// 300 frames move the time by about 0.01; from 0.99999, one frame wraps it to near 0 and
		// counts day 2.
		Frames(300);
		Assert.InRange(Game.daynight.time, 0.0099f, 0.0101f);
		Game.daynight.time = 0.99999f;
		Frames(1);
		Assert.Equal(2, Game.Day);
		Assert.InRange(Game.daynight.time, 0f, 0.0001f);
	}

	[Fact]
	public void ReplayAfterALossWipesTheSaveAndReloads()
	{
		Load();
		Do("GameController LootTheItem Wood", "GameController PlayerXPAdd 80", "GameController SaveAllItems", "GameController SetPause true");
		GameController before = Game;
		Do("GameController Replay");
		// Replay after a loss deletes the item, XP and Day keys and sets tutor to true; the scene
		// reloads between 30 and 40 frames later with XP 0 and level 1.
		Assert.False(PlayerPrefs.HasKey("item" + (int)ItemType.Wood) || PlayerPrefs.HasKey("playerXP") || PlayerPrefs.HasKey("Day"));
		Assert.Equal("true", PlayerPrefs.GetString("tutor"));
		Frames(30);
		Assert.Same(before, Game);
		Frames(10);
		Assert.NotSame(before, Game);
		Assert.Equal(new[] { 0, 1 }, new[] { Game.playerXP, Game.playerLVL });
	}

	[Fact]
	public void ReplayAfterAWinKeepsTheMissionsProgress()
	{
		Load();
		// Replay after a win keeps the prefs for the 5000 scores, the XP, the level and GameLVL 2.
		Do("GameController PlayerXPAdd 80", "enter Treasure", "GameController Replay");
		Assert.Equal(new[] { 5000, 80, 2, 2 }, new[] { PlayerPrefs.GetInt("scores"), PlayerPrefs.GetInt("playerXP"), PlayerPrefs.GetInt("playerLVL"), PlayerPrefs.GetInt("GameLVL") });
	}

	[Fact]
	public void LoadMenuSavesMoneyAndOpensTheMenu()
	{
		Load();
		// LoadMenu saves the player controller's money under money before switching to the menu.
		Game.playerController.money = 12;
		Do("GameController LoadMenu");
		Assert.Equal("menu", EngineHost.CurrentScene);
		Assert.Equal(12, PlayerPrefs.GetInt("money"));
	}
}
