/*
 * Drives the sliding activity that follows the build in the Location level. StartSliding runs the
 * location for six seconds, exits the build as finishing it would, then runs one more second.
 * Swing moves the slider to 1 and back to 0, a second each way. Tests count smash, destroy and Yay
 * sounds, check the boulder's renderer and read the targets the slider drives.
 */
using UnityEngine;
using Xunit;

public class SlidingTests : GameTest
{
	/// <summary>The location up to its sliding activity; the build ends as it does when finished.</summary>
	static void StartSliding()
	{
		Start("Location", 6);
		BuildSceneController.Instance.Exit();
		Run(1);
	}

	static void Swing(int times)
	{
		for (int i = 0; i < times; i++)
		{
			Host.Slider(1);
			Run(1);
			Host.Slider(0);
			Run(1);
		}
	}

	[Fact]
	public void SwingingTheSliderBreaksTheBoulderAfterItsHealthInHitsAndTheNextActionStarts()
	{
		StartSliding();
		int coins = Coins;

		// Two swings give two smashes and coins, but the boulder is still drawn; the third swing
		// destroys it.
		Swing(2);
		Assert.Equal(2, Played(SoundEffectID.WreckingBallSmash));
		Assert.True(Coins > coins);
		Assert.True(GameObject.Find("BoulderMesh").GetComponent<Renderer>().enabled);

		Swing(1);
		Assert.Equal(3, Played(SoundEffectID.WreckingBallSmash));
		Assert.Equal(1, Played(SoundEffectID.WreckingBallDestroy));
		Assert.Equal(1, Played(SoundEffectID.Yay));
		Assert.False(GameObject.Find("BoulderMesh").GetComponent<Renderer>().enabled);
		Assert.False(UISlidingActivityPanelController.Instance.gameObject.activeSelf);
		Assert.Contains("animation FlagWave", EngineHost.Lines);
		Run(2);
		// The gain is checked as a lower bound of 5 + 5 + 20 = 30, two seconds after the destroy.
		Assert.True(Coins >= coins + 5 + 5 + 20);

		// The ended activity no longer drives its targets.
		float gate = GameObject.Find("Gate").transform.localPosition.y;
		UISlidingActivityPanelController.Instance.Slider.value = 0.5f;
		Run(1);
		Assert.Equal(gate, GameObject.Find("Gate").transform.localPosition.y);
	}

	[Fact]
	public void ASlowHitOrOneWithinHalfASecondOfTheLastDoesNotCount()
	{
		// The first full push counts. The drop to 0.5 and the push back to 1 come within half a
		// second of it, so no second smash is expected.
		StartSliding();
		Host.Slider(1);
		Run(0.1f);
		Host.Slider(0.5f);
		Run(0.2f);
		Host.Slider(1);
		Run(0.3f);
		Assert.Equal(1, Played(SoundEffectID.WreckingBallSmash));

		// Reads the private slidingTargets array by name. With target 1's "speed" field set to 30,
		// the later six-second swings are expected to add no smash.
		LocationSlidingData[] targets = (LocationSlidingData[])SceneBuilder.Get(Find<LocationSlidingController>(), "slidingTargets");
		targets[1].Set("speed", 30f);
		Host.Slider(0);
		Run(6);
		Host.Slider(1);
		Run(6);
		Assert.Equal(1, Played(SoundEffectID.WreckingBallSmash));
	}

	[Fact]
	public void TheTargetsFollowTheSliderValue()
	{
		StartSliding();

		Host.Slider(0.5f);
		Run(1);

		// At 0.5, the gate is expected at y = 1.5, the crane pivot at 0 degrees and the lever clip
		// at 1 s.
		Assert.Equal(1.5f, GameObject.Find("Gate").transform.localPosition.y, 2);
		Assert.Equal(0f, GameObject.Find("CranePivot").transform.rotation.eulerAngles.z, 1);
		Assert.Equal(1f, GameObject.Find("Lever").GetComponent<Animation>()["LeverPull"].time, 1);
	}
}
