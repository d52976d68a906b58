// The example host: registers the levels, starts level 0 (or the level named by the first
// argument), then reads commands from standard input until its end and quits as the engine does.
// Settings: PLAYERPREFS_FILE names the save file (default: outside the checkout, in the user's
// local data folder); EXPANSION_FOLDER is the store's expansion folder for the load screen.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		EngineHost.Output = Console.WriteLine;
		PlayerPrefs.Open(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "example-host", "playerprefs.json"));
		GooglePlayDownloader.ExpansionFolder = Environment.GetEnvironmentVariable("EXPANSION_FOLDER");
		UnityEngine.Random.seed = 1;
		Levels.Register();
		EngineHost.StartLevel(args.Length > 0 ? args[0] : EngineHost.LevelNames[0]);

		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Host.Command(line);
			Console.WriteLine(Host.Status());
		}
		if (!EngineHost.QuitRequested) Application.Quit();
		return 0;
	}
}
