/*
 * Checks what is kept in PlayerPrefs: coins, vehicle unlocks and the selected vehicle, the
 * SaveDataString line format, and GeneralDataManager's coin rules. The first test points
 * PlayerPrefs at a temporary file, quits, resets the engine and reopens the same file to model a
 * new start. The other tests use the empty prefs the base class sets up.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
	[Fact]
	public void CollectedCoinsAreSavedAndUnlocksAndTheSelectionSurviveAQuitAndANewStart()
	{
		string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		PlayerPrefs.Open(file);
		Start("Main", 2);

		// Three coins are collected; after two seconds both the balance and the "coins" pref read
		// 3.
		FlyingCoinManager.Instance.Collect(3, Vector3.zero, FlyingCoinManager.Instance.CoinCamera, false);
		Run(2);
		Assert.Equal(3, Coins);
		Assert.Equal(3, PlayerPrefs.GetInt("coins", 0));

		LSVehicleData truck = LSVehicleDataManager.Instance.Vehicles[1];
		truck.Unlock();
		truck.Select();
		Application.Quit();

		// Reset clears the engine, so Levels.Register and PlayerPrefs.Open must run again before
		// Start. The file is deleted only after the new start has read it.
		EngineHost.Reset();
		Levels.Register();
		PlayerPrefs.Open(file);
		Start("Main", 2);
		File.Delete(file);

		Assert.Equal(3, Coins);
		Assert.True(LSVehicleDataManager.Instance.Vehicles[1].IsUnlocked);
		Assert.False(LSVehicleDataManager.Instance.Vehicles[2].IsUnlocked);
		Assert.Equal("Truck", LSVehicleDataManager.Instance.GetSelectedVehicle().ID);
	}

	[Fact]
	public void TheDataIsSavedWhenTheGameGoesToTheBackground()
	{
		Start("Main", 2);
		LSVehicleDataManager.Instance.Vehicles[2].Unlock();

		EngineHost.ApplicationPause(false);
		// The unlock alone writes nothing; only a pause into the background saves. Each vehicle is
		// written as one "ID;flag" line, with "true" or an empty flag.
		Assert.False(PlayerPrefs.HasKey("ls_vehicles"));
		EngineHost.ApplicationPause(true);
		Assert.Equal("Car;true\nTruck;\nDigger;true\n", PlayerPrefs.GetString("ls_vehicles", null));
	}

	[Fact]
	public void ASelectionOfALockedVehicleFallsBackToTheFirst()
	{
		// Index 2 is stored as the selection while that vehicle is still locked, so Car is
		// expected instead.
		PlayerPrefs.SetInt("ls_vehicleSelected", 2);
		Start("Main", 2);

		Assert.Equal("Car", LSVehicleDataManager.Instance.GetSelectedVehicle().ID);
	}

	[Fact]
	public void SaveDataStringFormatsParsesAndFallsBackToDefaults()
	{
		SaveDataString save = new SaveDataString("k");
		// The second "a" is ignored, the empty key is skipped, and "b" with no values is written
		// bare, giving "a;1;2.5;TRUE;x\nb\n". On load, "x" at index 3 and the missing index 9 both
		// give the GetInt default of −1. "TRUE" reads as true, "x" as false even with a true
		// default, and a missing index under "b" gives the default.
		save.Add("a", new[] { "1", "2.5", "TRUE", "x" });
		save.Add("a", new[] { "ignored" });
		save.Add("", new[] { "skipped" });
		save.Add("b", new string[0]);
		save.Save();
		Assert.Equal("a;1;2.5;TRUE;x\nb\n", PlayerPrefs.GetString("k", null));

		SaveDataString load = SaveDataString.Load("k");
		Assert.Equal(new[] { "a", "b" }, load.GetKeys());
		Assert.Equal(4, load.Count("a"));
		Assert.Equal(0, load.Count("missing"));
		Assert.Empty(load.Get("missing"));
		Assert.Equal(1, load.GetInt("a", 0, -1));
		Assert.Equal(-1, load.GetInt("a", 3, -1));
		Assert.Equal(-1, load.GetInt("a", 9, -1));
		Assert.Equal(2.5f, load.GetFloat("a", 1, 0));
		Assert.Equal(7f, load.GetFloat("missing", 0, 7));
		Assert.True(load.GetBool("a", 2, false));
		Assert.False(load.GetBool("a", 3, true));
		Assert.True(load.GetBool("b", 0, true));
		Assert.Equal("def", load.GetString("a", 4, "def"));

		Assert.Empty(SaveDataString.Load("none").GetKeys());
	}

	[Fact]
	public void GeneralDataManagerRefusesNegativeAmountsAndSpendingMoreThanTheBalance()
	{
		Start("Main", 2);
		GeneralDataManager coins = GeneralDataManager.Instance;
		// A negative add is ignored. Spending a negative amount or more than the balance is
		// refused and changes nothing. Spending exactly the balance leaves 0, which is also saved.
		coins.AddCoins(10);
		coins.AddCoins(-5);
		Assert.Equal(10, coins.NumCoins);

		Assert.False(coins.SpendCoins(-1));
		Assert.False(coins.SpendCoins(11));
		Assert.Equal(10, coins.NumCoins);
		Assert.True(coins.SpendCoins(10));
		Assert.Equal(0, coins.NumCoins);
		Assert.Equal(0, PlayerPrefs.GetInt("coins", -1));
	}
}
