/*
 * Covers side systems of the game scene: the interval ad timer, rewarded money, the no-money
 * window, the wanted level, cheat commands, displayed texts and the menu scene's level loader.
 * Tests set public timer and score fields directly, advance frames, and then check console output,
 * PlayerPrefs and active flags.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExtrasTests : Play
{
	[Fact]
	public void IntervalAdWaitsForTheAttackToEnd()
	{
		Load();
		// With timerAds just under its limit, the interval ad fires on the next frame.
		Game.timerAds = 179.99f;
		Assert.Contains("[ad] interval", Output("frames 1"));
		Do("GameController AttackBot");
		// After AttackBot the same timer stays silent for 499 frames and fires within 5 more, so
		// an attack delays the ad.
		Game.timerAds = 179.99f;
		Assert.DoesNotContain("[ad] interval", Output("frames 499"));
		Assert.Contains("[ad] interval", Output("frames 5"));
		Assert.Contains("[ad] missiontrigger1", Output("GameController AddBotCounter"));
	}

	[Fact]
	public void RewardsAndTheNoMoneyWindow()
	{
		Load();
		Game.scores = 5;
		// The reward is shown and 110 frames pass before AddMoneyReward 0 takes scores from 5 to 7
		// and saves them under scores.
		GBNHZshow.Instance.Show("reward1");
		Frames(110);
		Assert.Contains("Gold Earned Shop", Output("GameController AddMoneyReward 0"));
		Assert.Equal(7, Game.scores);
		Assert.Equal(7, PlayerPrefs.GetInt("scores"));
		Do("NoMoneyWindow OpenWindow 300");
		Assert.True(Find("NoMoneyPanel").activeSelf);
		Assert.Equal(300, NoMoneyWindow.Instance.priceValue);
		Do("NoMoneyWindow AfterWatchADS");
		Assert.False(Find("NoMoneyPanel").activeSelf);
	}

	[Fact]
	public void WantedLevelRisesWithAggressionAndHidesAfterTheTimer()
	{
		Load();
		// Aggression 25 gives status 2 after two frames and status 3 with hide set on the next.
		// Status holds through 450 frames, both reset to 0 within 60 more, and one frame later
		// time2hide is back at 10 with hide cleared.
		Game.agression = 25;
		Frames(2);
		Assert.Equal(2, Game.status);
		Frames(1);
		Assert.Equal(3, Game.status);
		Assert.True(Game.hide);
		Frames(450);
		Assert.Equal(3, Game.status);
		Frames(60);
		Assert.Equal(new[] { 0, 0 }, new[] { Game.status, Game.agression });
		Frames(1);
		Assert.Equal(10f, Game.time2hide);
		Assert.False(Game.hide);
	}

	[Fact]
	public void CheatsAddMoneyItemsAndClearTheSave()
	{
		Load();
		// key P opens the cheat panel and a frame passes before its commands run.
		Do("key P", "frames 1", "CheatPanel AddMoney 7", "GameController AddItems");
		Assert.Equal(1000007, Game.scores);
		Assert.Equal(1000007, PlayerPrefs.GetInt("scores"));
		Assert.Equal(new[] { 2, 2, 1 }, new[] { Count(ItemType.Fiber), Count(ItemType.YBody), Count(ItemType.Boat) });
		// ClearPrefs leaves the game scene for the menu.
		Do("CheatPanel ClearPrefs");
		Assert.Equal("menu", EngineHost.CurrentScene);
	}

	[Fact]
	public void DisplayHelpersShowTheirValues()
	{
		Load();
		Game.scores = 42;
		Game.LootTheItem(ItemType.Bottle);
		Do("InventoryPanel SetActive true", "GameController SetPause true", "frames 1");
		Assert.Equal("42", Get<Text>("Scores").text);
		Assert.Equal("Water", Get<Text>("Backpack/BottleItem/Name").text);
		Assert.Equal("1", Get<Text>("Backpack/BottleItem/Count").text);
		Assert.Equal("100/100", Get<Text>("Health").text);
		Assert.Equal(0, Get<Scrollbar>("Scrollbar").size);
		Assert.False(Find("UrlRate").activeSelf);
		// UrlRate is shown only once ScreenWin is active and a frame has passed.
		Do("ScreenWin SetActive true", "frames 1");
		Assert.True(Find("UrlRate").activeSelf && Find("UrlMore").activeSelf);
	}

	[Fact]
	public void MenuLoadsTheGameAndClearsPrefs()
	{
		Load("menu");
		Assert.False(Find("LoadingWindow").activeSelf);
		// LoadLevel accepts both the name game and the value 1, and each ends in the game scene.
		Assert.Contains("Start Mode Survival", Output("LevelLoader LoadLevel game"));
		Assert.Equal("game", EngineHost.CurrentScene);
		Load("menu");
		Do("LevelLoader LoadLevel 1");
		Assert.Equal("game", EngineHost.CurrentScene);
		Load("menu");
		LevelLoader before = Get<LevelLoader>("LevelLoader");
		// ClearPrefs in the menu reloads it, so a new LevelLoader instance is found.
		Do("CheatPanel ClearPrefs");
		Assert.NotSame(before, Get<LevelLoader>("LevelLoader"));
	}
}
