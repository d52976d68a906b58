using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine over with the example's levels, empty PlayerPrefs and a fixed seed.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		EngineHost.Reset();
		EngineHost.Output = null;
		GooglePlayDownloader.ExpansionFolder = null;
		Random.seed = 1;
		Levels.Register();
	}
}
