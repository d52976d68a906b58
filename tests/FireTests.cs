/*
 * Drives the Fire level, where the slider steers the helicopter along a group of trees. Tests
 * check each Fire's IsOut flag, the hose's particle emission, the camera position, coins and Yay
 * sounds. Trees returns the Fire components under a named group, so the same helper reads "Grove"
 * before the flight and "Orchard" after it.
 */
using UnityEngine;
using Xunit;

public class FireTests : GameTest
{
	static Fire[] Trees(string group) { return GameObject.Find(group).GetComponentsInChildren<Fire>(); }
	static ParticleSystem Hose { get { return GameObject.Find("Hose").GetComponent<ParticleSystem>(); } }

	[Fact]
	public void SteeringToEachTreePutsEveryFireOutAndTheHelicopterFliesToTheNextGroup()
	{
		Start("Fire", 3);

		Host.Slider(1);
		Run(4);
		Host.Slider(0);
		Run(4);
		Assert.All(Trees("Grove"), tree => Assert.True(tree.IsOut));
		// The Grove is expected to pay 15 coins and play three Yay sounds; the Orchard then raises
		// the balance to 25.
		Assert.Equal(15, Coins);
		Assert.Equal(3, Played(SoundEffectID.Yay));

		Run(6);
		// Six seconds after the Grove is cleared, the camera should stand at x = 40, checked to
		// one decimal.
		Assert.Equal(40f, Camera.main.transform.position.x, 1);
		Assert.Contains("animation Turn1", EngineHost.Lines);
		Host.Slider(1);
		Run(4);
		Host.Slider(0);
		Run(5);

		Assert.All(Trees("Orchard"), tree => Assert.True(tree.IsOut));
		Assert.Equal(25, Coins);
		Assert.True(Find<FireSceneController>().IsDone);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheHoseSpraysOnlyWhenABurningFireLiesWithinHalfAStep()
	{
		Start("Fire", 3);
		// 0.49 is expected to put out the middle tree. 0.7 should then leave every burning fire
		// more than half a step away, so the hose stays off and trees 0 and 2 keep burning.
		Host.Slider(0.49f);
		Run(3);
		Fire[] trees = Trees("Grove");
		Assert.True(trees[1].IsOut);

		Host.Slider(0.7f);
		Run(3);

		Assert.False(Hose.enableEmission);
		Assert.False(trees[0].IsOut);
		Assert.False(trees[2].IsOut);
	}

	[Fact]
	public void TheHelicopterWaitsAtTheCentreUntilTheSliderLeavesIt()
	{
		Start("Fire", 3);
		Vector3 start = GameObject.Find("Helicopter").transform.position;

		Run(3);

		Assert.Equal(start, GameObject.Find("Helicopter").transform.position);
		Assert.DoesNotContain(Trees("Grove"), tree => tree.IsOut);
		Assert.False(Hose.enableEmission);
	}

	[Fact]
	public void TheBKeySkipsTheGroup()
	{
		Start("Fire", 3);

		// The B key is expected to move the camera to the next group at x = 40 without putting out
		// any Grove tree.
		Host.Key(KeyCode.B);
		Run(6);

		Assert.Equal(40f, Camera.main.transform.position.x, 1);
		Assert.DoesNotContain(Trees("Grove"), tree => tree.IsOut);
	}

	[Fact]
	public void AFireRegrowsOnlyOnceASecondHasPassedSinceItsLastHit()
	{
		Start("Fire", 3);
		Fire[] trees = Trees("Grove");

		// OnParticleCollision is sent directly, with the hose as the colliding object, instead of
		// waiting for the particle system; RequireReceiver makes a missing handler an error. Tree
		// 0 is hit twice 0.5 s apart and goes out. Tree 1 is hit twice 2 s apart and stays lit,
		// having regrown after the first hit.
		trees[0].SendMessage("OnParticleCollision", Hose.gameObject, SendMessageOptions.RequireReceiver);
		Run(0.5f);
		trees[0].SendMessage("OnParticleCollision", Hose.gameObject, SendMessageOptions.RequireReceiver);
		Assert.True(trees[0].IsOut);

		trees[1].SendMessage("OnParticleCollision", Hose.gameObject, SendMessageOptions.RequireReceiver);
		Run(2);
		trees[1].SendMessage("OnParticleCollision", Hose.gameObject, SendMessageOptions.RequireReceiver);
		Assert.False(trees[1].IsOut);
	}
}
