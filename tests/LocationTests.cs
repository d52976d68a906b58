/*
 * Runs the Location level's chain of actions and its tap behaviours. Tests advance time, drag the
 * build parts, swing the slider and tap scene objects, then check the order of logged lines, which
 * controllers are active, and coin changes. Line returns the first index of a log line, or −1 when
 * it is absent, so order checks compare indices.
 */
using UnityEngine;
using Xunit;

public class LocationTests : GameTest
{
	static int Line(string text) { return EngineHost.Lines.IndexOf(text); }

	[Fact]
	public void TheActionsRunInNameOrderAndTheLocationIsDoneAfterTheLast()
	{
		Start("Location", 1);
		Vector3 flying = Camera.main.transform.position;
		Run(2.5f);
		// No Build load appears within 3.5 s. By 7 s, the digger animation is logged before the
		// additive Build load, and the location controller is inactive.
		Assert.DoesNotContain("level Build (additive)", EngineHost.Lines);
		Run(3.5f);
		Assert.NotEqual(flying, new Vector3(0, 4, -14));
		Assert.True(Line("animation DiggerDig") < Line("level Build (additive)"));
		Assert.False(LocationController.Instance.gameObject.activeSelf);

		// These are the same five drags that complete the Build level, here made in the Build
		// scene loaded into Location.
		foreach (string[] drag in new[] { new[] { "1", "Floor" }, new[] { "2", "WallLeft" }, new[] { "3", "WallRight" } }) Host.Drag("PartButton#" + drag[0], drag[1], 0.5f);
		Run(3);
		Host.Drag("PartButton#4", "Roof", 0.5f);
		Host.Drag("PartButton#5", "Chimney", 0.5f);
		Run(8);
		Assert.True(BuildSceneController.Instance.IsDone);
		// Once the build ends, the location and the sliding panel are expected to be active again.
		Assert.True(LocationController.Instance.gameObject.activeSelf);
		Assert.True(UISlidingActivityPanelController.Instance.gameObject.activeSelf);

		for (int i = 0; i < 3; i++)
		{
			Host.Slider(1);
			Run(1);
			Host.Slider(0);
			Run(1);
		}
		Assert.False(LocationController.Instance.IsDone);
		// The flag waves after the destroy sound, yet the location counts as done only two seconds
		// later.
		Assert.True(Line("animation FlagWave") > Line("sound WreckingBallDestroy"));
		Run(2);

		Assert.True(LocationController.Instance.IsDone);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ACutsceneWithATimerCompletesOnceOnTheTimer()
	{
		Start("Location", 0.1f);
		LocationCutsceneData outro = GameObject.Find("4-Outro").GetComponent<LocationCutsceneData>();
		int completions = 0;
		// Completions are counted to show the timer fires once: none at 1 s, one at 2 s, still one
		// at 4 s.
		outro.OnActionComplete += () => completions++;

		outro.Activate();
		Run(1);
		Assert.Equal(0, completions);
		Run(1);
		Assert.Equal(1, completions);
		Run(2);
		Assert.Equal(1, completions);
	}

	[Fact]
	public void TapsPlayAOnceObjectOnceAndCycleTheClipsOfAnInOrderObject()
	{
		Start("Location", 1);

		Host.Tap("Windmill");
		Host.Tap("Windmill");
		Host.Tap("Bird");
		Host.Tap("Bird");
		Host.Tap("Bird");

		Assert.Single(EngineHost.Lines.FindAll(l => l == "animation WindmillA"));
		// Two taps on the windmill log its clip once. Three taps on the bird cycle A, B, then back
		// to A.
		Assert.Equal(new[] { "animation BirdA", "animation BirdB", "animation BirdA" }, EngineHost.Lines.FindAll(l => l.StartsWith("animation Bird")));
	}

	[Fact]
	public void TheTogglePlaysForwardThenBackwardAndPaysCoinsOnItsFirstTapOnly()
	{
		Start("Location", 1);
		AnimationState door = GameObject.Find("Door").GetComponent<Animation>()["DoorOpen"];

		Host.Tap("Door");
		Run(0.5f);
		Assert.True(door.speed > 0 && door.time > 0.4f);
		Run(1.5f);
		int paid = Coins;
		Assert.True(paid >= 2);

		Host.Tap("Door");
		Run(0.3f);
		// The second tap reverses the clip: speed turns negative and time falls below 0.8 s, with
		// no further coins.
		Assert.True(door.speed < 0 && door.time < 0.8f);
		Run(2);
		Assert.Equal(paid, Coins);
	}
}
