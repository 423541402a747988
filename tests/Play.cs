using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game through the player's scenes and commands.
public static class Play
{
	/// <summary>
	/// The player starts once, on first use; tests run one at a time because they share its one
	/// game and PlayerPrefs.
	/// </summary>
	static Play() { Player.Start(); }

	// Starts a scene at a level with hints, as the menu would.
	public static string Scene(string name, int level = 1, int hints = 0)
	{
		// Set before the scene command, so the scene reads them as it starts.
		PlayerPrefs.SetInt("level", level);
		PlayerPrefs.SetInt("hints", hints);
		return Player.Command("scene " + name);
	}

	// Runs the commands and returns the last screen.
	public static string Run(params string[] commands)
	{
		// With no commands this returns null.
		string screen = null;
		foreach (string command in commands) screen = Player.Command(command);
		return screen;
	}

	// What the console shows while the game does something.
	public static string Log(Action action)
	{
		// Restored in finally so a throwing action does not leave the console captured.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	// A board cell of a screen: square type and direction, target type, arrow.
	public static string At(string screen, int column, int row)
	{
		// A row line reads "row 1: 1>.. 2^.. ..."; after "row" and "1:", column 1 is part 3,
		// "2^..". First throws if the row is absent.
		return screen.Split('\n').First(l => l.StartsWith("row " + row + ":")).Split(' ')[2 + column];
	}
}
