/*
 * Drives the Surfer level. After an intro of several seconds, the slider steers the surfer
 * sideways while coins and triggers move towards it along z. IsHit reads each coin's private isHit
 * flag by name.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SurferTests : GameTest
{
	static bool IsHit(SurferCoinController coin) { return (bool)SceneBuilder.Get(coin, "isHit"); }

	[Fact]
	public void AfterTheIntroTheSliderSteersTheSurferAndCollectsTheCoinsInItsLane()
	{
		Start("Surfer", 7);
		Host.Slider(0);
		Run(2);
		// The slider at 0 puts the surfer at x = −4, so coins with x < −3.5 count as in its lane.
		// Every coin's hit flag must match that rule, and both the pickup sounds and the coins
		// must equal the in-lane count.
		Assert.Equal(-4f, GameObject.Find("Surfer").transform.position.x, 1);

		Run(13);

		SurferCoinController[] coins = Find<SurferTrackController>().GetComponentsInChildren<SurferCoinController>();
		List<SurferCoinController> inLane = new List<SurferCoinController>(coins).FindAll(c => c.transform.position.x < -3.5f);
		Assert.NotEmpty(inLane);
		Assert.All(coins, c => Assert.Equal(c.transform.position.x < -3.5f, IsHit(c)));
		Assert.Equal(inLane.Count, Played(SoundEffectID.CoinPickup));
		Assert.Equal(inLane.Count, Coins);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void NothingMovesOrIsCollectedBeforeTheIntroEnds()
	{
		Start("Surfer", 1);
		SurferCoinController coin = Find<SurferCoinController>();
		float z = coin.transform.position.z;
		Host.Slider(1);

		// One second plus four makes five, still inside the intro; the tests that steer start with
		// seven seconds.
		Run(4);

		Assert.Equal(z, coin.transform.position.z);
		Assert.Equal(0f, GameObject.Find("Surfer").transform.position.x);
		Assert.Equal(0, Played(SoundEffectID.CoinPickup));
	}

	[Fact]
	public void ATriggerPlaysItsAnimationWhenTheSurferReachesIt()
	{
		Start("Surfer", 7);
		SurferAnimationTrigger dolphin = Find<SurferAnimationTrigger>();

		while (dolphin.transform.position.z > 0.2f) EngineHost.Frame();
		Assert.DoesNotContain("animation DolphinJump", EngineHost.Lines);
		Run(0.1f);

		Assert.Contains("animation DolphinJump", EngineHost.Lines);
	}
}
