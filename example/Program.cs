// The start: does the engine's part. Loads scene 0, runs the frames and reads commands from standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_PREFS_FILE")))
			Environment.SetEnvironmentVariable("GAME_PREFS_FILE", Path.Combine(Directory.GetCurrentDirectory(), "game.prefs"));
		EngineHost.EchoToConsole = false;
		ExampleGame.Install();
		Application.LoadLevel(0);
		// The loader brings the main menu; its intro plays out.
		Console.Write(Commands.Run(3));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line.Trim());
			Console.Write(Commands.Execute(line));
			if (line.Trim() == "quit") break;
		}
	}
}
