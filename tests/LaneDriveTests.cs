/*
 * Drives the lane-shifting road level and the map route that leads into it. Tests tap arrow
 * buttons, press keys or call ChangeLane, run frames, and check the vehicle's x position, its
 * private speed field, coin and sound counts, and which level is loaded. Lanes are expected 3
 * units apart on x.
 */
using UnityEngine;
using Xunit;

public class LaneDriveTests : GameTest
{
	static LSVehicleController Vehicle { get { return LSVehicleController.Instance; } }

	[Fact]
	public void TheDriveReachesTheGoalCollectingTheCoinsItTouches()
	{
		Start("LSRoad", 2);
		Assert.StartsWith("Car", Vehicle.name);

		Run(13);

		Assert.True(LaneShifterController.Instance.IsDone);
		Assert.True(Played(SoundEffectID.CoinPickup) > 0);
		Run(2);
		// Coins are compared two seconds after the goal, when the balance should equal one coin
		// per pickup sound.
		Assert.Equal(Played(SoundEffectID.CoinPickup), Coins);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ArrowsAndKeysMoveOneLaneAndStopAtTheOuterLanes()
	{
		Start("LSRoad", 1);

		Host.Tap("RightArrow");
		Run(1);
		// From x = 0 one step right reaches x = 3, a second right press leaves it there at the
		// outer lane, and one step left returns it to 0.
		Assert.Equal(3f, Vehicle.transform.position.x, 1);
		Host.Key(KeyCode.RightArrow);
		Run(1);
		Assert.Equal(3f, Vehicle.transform.position.x, 1);
		Host.Key(KeyCode.LeftArrow);
		Run(1);
		Assert.Equal(0f, Vehicle.transform.position.x, 1);
		Assert.Equal(2, Played(SoundEffectID.LSTurnRight));
	}

	[Fact]
	public void AnObstacleHitStopsTheCarAndPlaysObstacleHit()
	{
		Start("LSRoad", 1);
		LSObstacleController obstacle = Find<LSObstacleController>();
		// The obstacle's lane comes from its x divided by the 3-unit lane width, rounded; for
		// example, x = 3 gives lane 1.
		Vehicle.ChangeLane(Mathf.RoundToInt(obstacle.transform.position.x / 3f));

		while (Played(SoundEffectID.ObstacleHit) == 0 && Time.time < 20) EngineHost.Frame();

		// Reads the private "speed" field by name and casts it to float.
		Assert.True((float)SceneBuilder.Get(Vehicle, "speed") <= 0.4f);
		Assert.False(obstacle.transform.Find("shadow").gameObject.activeSelf);
	}

	[Fact]
	public void ADestinationPickedInAnotherLocationIsReachedThroughTheDrive()
	{
		Start("VehicleSelector", 3);
		Host.Tap("CarOption");
		Host.Tap("ChooseButton");
		Run(6);
		Assert.True(UIMapPanelController.Instance.Get("VehicleSelector").IsUnlocked);

		Host.Tap("MapLocation");
		Run(3);
		// The map pick first loads LSRoad; the sixteen-second drive is then expected to end in the
		// Location level.
		Assert.Equal("LSRoad", Application.loadedLevelName);
		Run(16);

		Assert.Equal("Location", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ADestinationPickedInTheSameLocationIsLoadedWithoutTheDrive()
	{
		// Skipping the cutscene and picking from the map here should load Location without any
		// LSRoad level line.
		Start("Cutscene", 1);
		Host.Tap("SkipButton");
		Run(8);

		Host.Tap("MapLocation");
		Run(3);

		Assert.Equal("Location", Application.loadedLevelName);
		Assert.DoesNotContain("level LSRoad", EngineHost.Lines);
	}
}
