/*
 * Runs the vehicle selector scene end to end: each test seeds PlayerPrefs, starts the scene,
 * drives it with simulated taps and drags through Host, advances it with Run, then checks coins,
 * played sounds, saved preferences and controller state. The expected numbers encode the scene's
 * rules for price, selection, the first-run pointer and camera movement.
 */
using UnityEngine;
using Xunit;

public class VehicleSelectorTests : GameTest
{
	/// <summary>
	/// Index 1 in Vehicles is the truck, so choosing it is expected to store 1 in
	/// ls_vehicleSelected.
	/// </summary>
	static LSVehicleData Truck { get { return LSVehicleDataManager.Instance.Vehicles[1]; } }

	[Fact]
	public void PayingForALockedVehicleBuildsAndUnlocksItAndChoosingItEndsTheScene()
	{
		PlayerPrefs.SetInt("coins", 30);
		Start("VehicleSelector", 3);

		Host.Tap("TruckOption");
		Host.Tap("PriceButton");
		Run(5);
		// Starting from 30 and ending at 10 means the truck costs 20 coins.
		Assert.Equal(10, Coins);
		Assert.Equal(1, Played(SoundEffectID.UnlockVehicle));
		Assert.Contains("Truck;true", PlayerPrefs.GetString("ls_vehicles", ""));

		Host.Drag("PartButton#1", "TruckCab", 0.5f);
		Host.Drag("PartButton#2", "TruckBack", 0.5f);
		// Each part dragged onto its slot plays one assemble sound, so two drags give 2.
		Assert.Equal(2, Played(SoundEffectID.BuildAssemble));
		Run(6);

		Host.Tap("ChooseButton");
		Assert.True(VehicleSelectorController.Instance.IsDone);
		Assert.Equal(1, PlayerPrefs.GetInt("ls_vehicleSelected", 0));
		Assert.Same(Truck, LSVehicleDataManager.Instance.GetSelectedVehicle());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void WithTooFewCoinsTheVehicleStaysLockedAndTheBalanceAsItWas()
	{
		// 19 is one coin short of the 20 charged in the first test, so the purchase must fail and
		// leave the balance unchanged.
		PlayerPrefs.SetInt("coins", 19);
		Start("VehicleSelector", 3);

		Host.Tap("TruckOption");
		Host.Tap("PriceButton");
		Run(3);

		Assert.False(Truck.IsUnlocked);
		Assert.Equal(19, Coins);
		Assert.Equal(0, Played(SoundEffectID.UnlockVehicle));
	}

	[Fact]
	public void ASecondTapDeselectsTheVehicle()
	{
		Start("VehicleSelector", 3);

		Host.Tap("TruckOption");
		Assert.Same(Truck, VehicleSelectorController.Instance.SelectedVehicleData);
		// Tapping the same option again clears the selection, so ChooseButton afterwards must not
		// finish the scene.
		Host.Tap("TruckOption");

		Assert.Null(VehicleSelectorController.Instance.SelectedVehicleData);
		Host.Tap("ChooseButton");
		Assert.False(VehicleSelectorController.Instance.IsDone);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheFirstRunPointerShowsOnlyOnTheFirstRun(bool firstRun)
	{
		// Only an explicit "false" marks a later run; with no key set, the scene is expected to
		// treat the run as the first.
		if (!firstRun) PlayerPrefs.SetString("firstRun", "false");
		Start("VehicleSelector", 3);
		UISprite pointer = GameObject.Find("Pointer").GetComponent<UISprite>();
		Assert.Equal(firstRun, pointer.enabled);

		Host.Tap("TruckOption");
		Assert.False(pointer.enabled);
		Host.Tap("TruckOption");
		Run(1);
		Assert.Equal(firstRun, pointer.enabled);
	}

	[Fact]
	public void SelectingAVehicleMovesTheCameraToItFromTheSelectorsOwnPlace()
	{
		Start("VehicleSelector", 3);
		Transform root = GameObject.Find("VehicleSelector").transform;
		// The root is moved after Start, so the expected positions below are measured from the
		// camera's resting place with the root already moved.
		root.position = new Vector3(0, 5, 3);
		float restY = Camera.main.transform.position.y;
		float restZ = Camera.main.transform.position.z;

		Host.Tap("TruckOption");
		Run(1);

		// Each check allows 2 decimal places of difference.
		Assert.Equal(restY - 8.1f, Camera.main.transform.position.y, 2);
		Assert.Equal(restZ + 10f, Camera.main.transform.position.z, 2);
	}
}
