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
		// A new start of the game has no panel change running (a static flag would outlive a test).
		typeof(UIManager).GetField("isChangingPanel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		EngineHost.Output = null;
		GooglePlayDownloader.ExpansionFolder = null;
		Random.seed = 1;
		Levels.Register();
	}

	protected static void Start(string level, float seconds)
	{
		EngineHost.StartLevel(level);
		EngineHost.Run(seconds);
	}

	protected static void Run(float seconds) { EngineHost.Run(seconds); }

	protected static int Coins { get { return GeneralDataManager.Instance.NumCoins; } }

	/// <summary>How many times the sound was played since the last reset.</summary>
	protected static int Played(SoundEffectID id) { return EngineHost.Lines.FindAll(l => l == "sound " + id).Count; }

	protected static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }
}
