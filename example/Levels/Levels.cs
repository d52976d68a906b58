// The game's levels, each built in code with the objects and serialized fields its scripts look
// up. Level 0 is the load screen, as in the build settings.
using UnityEngine;

public static partial class Levels
{
	public static void Register()
	{
		// The project's script order: the track is laid before the spawner reads its length.
		EngineHost.ExecutionOrder[typeof(LSTrackPartManager)] = -100;

		EngineHost.RegisterLevel("StartScene", LoadScreen);
		EngineHost.RegisterLevel("Main", StartScreen);
		EngineHost.RegisterLevel("Data", Data);
		EngineHost.RegisterLevel("UI", UI);
		EngineHost.RegisterLevel("FirstRunReset", FirstRunReset);
		EngineHost.RegisterLevel("Build", Build);
		EngineHost.RegisterLevel("VehicleSelector", VehicleSelector);
		EngineHost.RegisterLevel(DriveLevel, LaneDrive);
		EngineHost.RegisterLevel("Location", Location);
		EngineHost.RegisterLevel("Cutscene", Cutscene);
		EngineHost.RegisterLevel("Fire", Fire);
		EngineHost.RegisterLevel("Surfer", Surfer);
		EngineHost.RegisterLevel("PeekABoo", PeekABoo);
	}
}
