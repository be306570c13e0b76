/*
 * Play-mode tests for the survival loop, one Fact each, all starting with Load: they set stats
 * directly or issue text commands through Do, step time with Frames or "frames N", then assert
 * stat values, screens, time scale and joystick state.
 */
using UnityEngine;
using Xunit;

public class SurvivalTests : Play
{
	[Fact]
	public void StatsDrainAfterAPauseAndUnpause()
	{
		Load();
		Do("GameController SetPause true");
		float fulness = Data.fulnessCurrent, water = Data.waterCurrent, warm = Data.warmcurrent;
		Frames(10);
		// Ten paused frames must leave all three stats exactly unchanged.
		Assert.Equal(new[] { fulness, water, warm }, new[] { Data.fulnessCurrent, Data.waterCurrent, Data.warmcurrent });
		Do("GameController SetPause false", "frames 50");
		// Fifty unpaused frames drain roughly 0.2 food and water and about 0.165 warmth, while
		// oxygen stays full out of water.
		Assert.InRange(fulness - Data.fulnessCurrent, 0.19f, 0.21f);
		Assert.InRange(water - Data.waterCurrent, 0.19f, 0.21f);
		Assert.InRange(warm - Data.warmcurrent, 0.16f, 0.17f);
		Assert.Equal(100f, Data.oxygenCurrent);
	}

	[Fact]
	public void EmptyStatsCostHealthUntilDeathShowsTheLoseScreen()
	{
		Load();
		Data.fulnessCurrent = 0;
		// Health is barely above zero, so the damage from empty food should kill within the next
		// frames.
		Data.healthCurrent = 0.01f;
		Frames(1);
		Assert.Contains("I am hungry", Game.lootJournal.text.text);
		Frames(2);
		Assert.True(Game.ScreenLose.activeSelf);
		Assert.False(Game.playerController.isActive);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Game.joystickImage.enabled);
	}

	[Fact]
	public void UnderWaterOxygenDrains()
	{
		Load();
		Do("enter Lake", "frames 50");
		Assert.InRange(Data.oxygenCurrent, 96.9f, 97.1f);
		// Leaving the lake for one frame already recovers about 0.2 oxygen.
		Do("enter Tree1", "frames 1");
		Assert.InRange(Data.oxygenCurrent, 97.1f, 97.3f);
	}

	[Fact]
	public void ResurrectionCostsScoresAndIsRefusedWithoutThem()
	{
		Load();
		Data.healthCurrent = 0;
		Frames(1);
		// With no scores yet, NewLife is refused and the lose screen stays.
		Do("GameController NewLife");
		Assert.True(Game.ScreenLose.activeSelf);
		// 1200 added minus the 200 left afterwards puts the resurrection cost at 1000.
		Do("CheatPanel AddMoney 1200", "GameController NewLife");
		Assert.False(Game.ScreenLose.activeSelf);
		Assert.Equal(200, Game.scores);
		Assert.Equal(100, Data.healthCurrent);
		Assert.True(Game.playerController.isActive);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void IntroTutorialPauseAndJoystick()
	{
		// Clearing saved prefs makes the scene start as on a first run.
		PlayerPrefs.DeleteAll();
		Load();
		Assert.Equal(0, Game.joy.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color.a);
		Do("GameController SwitchIntro false");
		Assert.True(Game.ScreenGameGUI.activeSelf);
		Assert.Equal(GameState.Pause, Data.gameState);
		Assert.False(Game.joy.GetComponent<Canvas>().enabled);
		Do("GameController OpenTutor");
		Assert.True(Game.tutor.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// Opening the tutor again after hiding it resumes play.
		Do("Tutor SetActive false", "GameController OpenTutor");
		Assert.Equal(GameState.Play, Data.gameState);
		Assert.True(Game.joy.GetComponent<Canvas>().enabled);
		Do("Camera FinishCamera");
		Assert.Null(Get<PlayIntro>("Camera"));
		Assert.Null(Get<Animator>("Camera"));
		Assert.Null(Get<UnityStandardAssets.ImageEffects.BlurOptimized>("Camera"));
	}

	[Fact]
	public void SleepingFadesOutAndInAndRestores()
	{
		Load();
		Data.healthCurrent = 10;
		Data.energyCurrent = 10;
		Do("enter Bed");
		Assert.True(Game.btnSleep.activeSelf);
		Do("GameController BtnSleep");
		Assert.True(Game.textSleeping.activeSelf);
		Assert.False(Game.btnSleep.activeSelf);
		Frames(150);
		// After 150 frames the screen is fully black, both stats are full and the day-night clock
		// has moved to about 0.3.
		Assert.Equal(1f, Game.faderBlack1.color.a);
		Assert.Equal(new[] { 100f, 100f }, new[] { Data.healthCurrent, Data.energyCurrent });
		Assert.InRange(Game.daynight.time, 0.3f, 0.31f);
		Frames(160);
		Assert.Equal(0f, Game.faderBlack2.color.a);
		Assert.False(Game.textSleeping.activeSelf);
		Do("exit Bed");
		Assert.False(Game.btnSleep.activeSelf);
	}
}
