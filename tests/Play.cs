/*
 * Base for every test class. The constructor resets PlayerPrefs, the random seed, the time scale
 * and the error list, and registers scenes once; the static helpers load scenes, run text
 * commands, capture console output and read components and stack counts.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets empty PlayerPrefs and a fresh scene, built and played as the example does.
/// </summary>
public abstract class Play
{
	/// <summary>
	/// Static, so scenes are registered once per process and later constructors skip it.
	/// </summary>
	static bool registered;

	protected Play()
	{
		if (!registered) Scenes.Register();
		registered = true;
		PlayerPrefs.DeleteAll();
		// Presetting tutor_ keeps the intro off; a test that needs a first run deletes all prefs
		// again.
		PlayerPrefs.SetInt("tutor_", 1);
		UnityEngine.Random.InitState(1);
		Time.timeScale = 1;
		EngineHost.Errors.Clear();
	}

	protected static void Load(string scene = "game")
	{
		EngineHost.LoadScene(scene);
		// One frame runs after loading so that startup code has run before a test reads any state.
		EngineHost.Frame();
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) Commands.Run(line);
	}

	protected static string Output(params string[] lines)
	{
		// Console.Out is restored in finally, so a failing command does not leave output
		// redirected.
		TextWriter was = Console.Out;
		var sw = new StringWriter();
		Console.SetOut(sw);
		try { Do(lines); }
		finally { Console.SetOut(was); }
		return sw.ToString();
	}

	protected static void Frames(int n) { Do("frames " + n); }
	protected static GameObject Find(string name) { return Commands.Find(name); }
	protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	protected static GameController Game { get { return GameController.Instance; } }
	protected static PlayerData Data { get { return Game.playerData; } }
	protected static Vector3 Position(string name) { return Find(name).transform.position; }

	protected static int Count(InventoryPanel panel, ItemType type)
	{
		InventoryItem item;
		// A type with no stack counts as 0.
		return panel.itemsDictionary.TryGetValue(type, out item) ? item.count : 0;
	}

	protected static int Count(ItemType type) { return Count(InventoryBackpack.Instance, type); }
}
