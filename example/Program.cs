// The start: loads the menu scene, then plays typed lines, one a line, until "quit" or the end of input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		EngineHost.LoadScene("menu");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Console.WriteLine("> " + line);
			Commands.Run(line);
		}
		EngineHost.Quit();
	}
}
