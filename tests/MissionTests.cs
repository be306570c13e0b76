/*
 * Checks the treasure mission and the hostile-bot counters: where map pieces spawn, how found
 * pieces persist, how all three pieces lead to the boss, treasure and win, how aggressive kills
 * bring a predator boss that is saved until killed, and where map markers are drawn. Load is
 * called again within some tests to check what PlayerPrefs carry into a new scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : Play
{
	[Fact]
	public void EachMapPieceLandsOnAPointOfItsOwnGroup()
	{
		// Over 40 seeds, piece i must land on spawn point 2i or 2i+1 (MapPiece2 on 2 or 3), and
		// each of the six points must be used at least once.
		var used = new bool[6];
		for (int seed = 0; seed < 40; seed++)
		{
			UnityEngine.Random.InitState(seed);
			Load();
			Assert.Empty(EngineHost.Errors);
			for (int i = 0; i < 3; i++)
			{
				int p = System.Array.FindIndex(MissionCheck.Instance.spawnPoints, s => s.transform.position.ToString() == Position("MapPiece" + (i + 1)).ToString());
				Assert.InRange(p, 2 * i, 2 * i + 1);
				used[p] = true;
			}
		}
		Assert.All(used, Assert.True);
	}

	[Fact]
	public void ARestartedGameKeepsTheMapPiecesFound()
	{
		Load();
		// Finding piece 1 shows the Map and hides PMapa[0]; after a reload, encounters is 1, the
		// piece stays hidden and PMapa[1] is shown.
		Do("enter MapPiece1");
		Assert.True(Find("Map").activeSelf);
		Assert.False(Game.PMapa[0].activeSelf);
		Load();
		Assert.Equal(1, MissionCheck.Instance.encounters);
		Assert.False(Find("MapPiece1").activeSelf);
		Assert.False(Game.PMapa[0].activeSelf);
		Assert.True(Game.PMapa[1].activeSelf);
	}

	[Fact]
	public void WithAllPiecesTheBossGuardsTheTreasureAndTheTreasureWins()
	{
		Load();
		// Two pieces keep the first mission text; the third switches it and activates the boss.
		Do("enter MapPiece1", "enter MapPiece2", "frames 1");
		Assert.Equal("Find the map pieces", MissionCheck.Instance.missionText.text);
		Do("enter MapPiece3", "frames 1");
		Assert.Equal("Find the treasure", MissionCheck.Instance.missionText.text);
		Assert.True(MissionCheck.Instance.boss.activeSelf);
		Assert.Null(Find("TreasureGuard"));
		// TreasureGuard spawns only once the Treasure is entered, as a single clone; the win opens
		// the lock, adds 5000 scores and sets GameLvl to 2.
		Do("enter Treasure", "frames 2");
		Assert.Single(EngineHost.Objects, o => o.name == "TreasureGuard(Clone)");
		Assert.False(MissionCheck.Instance.Lock.activeSelf);
		Assert.True(Game.ScreenWin.activeSelf);
		Assert.Equal(5000, Game.scores);
		Assert.Equal(2, MissionCheck.Instance.GameLvl);
	}

	[Fact]
	public void KillsBringBossesThatComeBackUntilKilled()
	{
		Load();
		// Two AgressiveBots show no boss; the third spawns BossPredator with one marker and the
		// image, which hides within 160 frames while the text reads " 3".
		Do("MissionController AgressiveBots", "MissionController AgressiveBots");
		Assert.Null(Find("BossPredator"));
		Do("MissionController AgressiveBots");
		Assert.NotNull(Find("BossPredator"));
		Assert.Equal(1, Find("BossMarkers").transform.childCount);
		Assert.True(MissionController.Instance.AgressiveImage.activeSelf);
		Frames(160);
		Assert.False(MissionController.Instance.AgressiveImage.activeSelf);
		Assert.Equal(" 3", MissionController.Instance.txtAgressive.text);
		Load();
		Assert.NotNull(Find("BossPredator"));
		Assert.Equal(3, MissionController.Instance.CountAgressive);
		// After a reload the boss and count of 3 return; one more bot plus AgressiveBoss sets the
		// prefs to 1, 0 and 4, and the next load has no boss, with currentBossPredator 1.
		Do("MissionController AgressiveBots", "MissionController AgressiveBoss");
		Assert.Equal(new[] { 1, 0, 4 }, new[] { PlayerPrefs.GetInt("CntAgrBot"), PlayerPrefs.GetInt("BossAgrBfSave"), PlayerPrefs.GetInt("AgresCnt") });
		Load();
		Assert.Null(Find("BossPredator"));
		Assert.Equal(1, MissionController.Instance.currentBossPredator);
	}

	[Fact]
	public void MapMarkersFollowThePlayerAndTheBoss()
	{
		Load();
		Do("Map SetActive true", "enter Tree3", "frames 1");
		// The expected position applies the same factors and offsets as the boss check below, with
		// the player at x and z of 10 after entering Tree3.
		Assert.Equal(new Vector3(10 * -0.54473686f - 88, 10 * 0.54210526f + 43.5f, 0).ToString(), Find("PlayerMarker").transform.localPosition.ToString());
		// Three FleeBots spawn BossHerbivore, whose marker must sit under BossMarkers.
		Do("MissionController FleeBots", "MissionController FleeBots", "MissionController FleeBots", "frames 2");
		Transform boss = Find("BossHerbivore").transform;
		Vector3 expected = new Vector3(boss.position.x * -0.54473686f - 88, boss.position.z * 0.54210526f + 43.5f, 0);
		Assert.Equal(expected.ToString(), Find("BossMarker").transform.localPosition.ToString());
		Assert.Equal(Find("BossMarkers").transform, Find("BossMarker").transform.parent);
		Assert.Empty(EngineHost.Errors);
	}
}
