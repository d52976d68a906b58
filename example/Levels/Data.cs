// "Data": the save data, sounds, pools, flying coins, music and the scene flow, shared by every
// scene, which loads it when its managers are missing.
using System;
using UnityEngine;
using static SceneBuilder;

public static partial class Levels
{
	/// <summary>The vehicles: name, price; the first is unlocked from the start.</summary>
	public static readonly string[] VehicleNames = { "Car", "Truck", "Digger" };
	/// <summary>
	/// Prices line up with VehicleNames by index, so "Truck" costs 20 and "Digger" 50. Data() reads
	/// VehiclePrices[i] for each name, so this array needs at least as many entries as there are
	/// names.
	/// </summary>
	public static readonly int[] VehiclePrices = { 0, 20, 50 };

	/// <summary>Each location level and the location it lies in.</summary>
	static readonly string[,] LocationScenes =
	{
		{ "Garage", "VehicleSelector" },
		{ "Quarry", "Location" },
		{ "Quarry", "Cutscene" },
		{ "Forest", "Fire" },
		{ "Beach", "Surfer" },
		{ "Beach", "PeekABoo" },
	};

	static void Data()
	{
		GameObject data = Obj("DataManager");
		data.Add<DataManager>();
		Obj("GeneralData", data).Add<GeneralDataManager>();
		GameObject vehicles = Obj("Vehicles", data);
		vehicles.Add<LSVehicleDataManager>();
		// Each vehicle gets its name as id, its index as number and its price. Only index 0
		// ("Car") starts unlocked.
		for (int i = 0; i < VehicleNames.Length; i++)
		{
			Obj(VehicleNames[i], vehicles).Add<LSVehicleData>()
				.Set("id", VehicleNames[i])
				.Set("lsVehiclePrefab", VehiclePrefab(VehicleNames[i]))
				.Set("price", VehiclePrices[i])
				.Set("number", i)
				.Set("isUnlocked", i == 0);
		}
		GameObject locations = Obj("Locations", data);
		locations.Add<LocationDataManager>();
		// Column 0 is the location id and column 1 the scene name, which also names the object.
		// "Quarry" and "Beach" appear twice, so two LocationData objects share each of those ids
		// with different scenes.
		for (int i = 0; i < LocationScenes.GetLength(0); i++)
		{
			Obj(LocationScenes[i, 1], locations).Add<LocationData>().Set("id", LocationScenes[i, 0]).Set("sceneName", LocationScenes[i, 1]);
		}
		Obj("Flurry", data).Add<FlurryDataManager>();

		GameObject sounds = Obj("SoundEffects");
		sounds.Add<SoundEffectManager>().Set("numAudioSources", 8);
		foreach (SoundEffectID id in Enum.GetValues(typeof(SoundEffectID)))
		{
			if (id == SoundEffectID.None) continue;
			// Every SoundEffectID except None gets one clip: 1.5 s long for Yay, 0.5 s for the
			// rest. Only LSMotorLoop and WreckingBallIdle are marked to loop.
			SoundEffectData effect = Obj(id.ToString(), sounds).Add<SoundEffectData>()
				.Set("id", id)
				.Set("clips", new[] { Sound(id.ToString(), id == SoundEffectID.Yay ? 1.5f : 0.5f) })
				.Set("isLoop", id == SoundEffectID.LSMotorLoop || id == SoundEffectID.WreckingBallIdle);
			// Coins climb in pitch on quick repeats; the second coin sound steps a Shepard scale.
			if (id == SoundEffectID.CoinPickup) effect.Set("isPitch", true);
			if (id == SoundEffectID.Coin2) effect.Set("isPitch", true).Set("pitchType", SoundEffectData.PitchType.Shepard).Set("shepardInitialPitch", -6);
		}

		GameObject pools = Obj("Pools");
		pools.Add<PoolManager>();
		// The dress action builds the prefab's children before the Poolable component is added.
		// The coin gets a gold mesh and a trail.
		Pool<FlyingCoinController>(pools, "FlyingCoin", coin =>
		{
			Obj("Coin", coin).Rend(Mat("Coin", new Color(1, 0.8f, 0)));
			Obj("Trail", coin).Add<TrailRenderer>();
		});
		Pool<CoinParticleController>(pools, "CoinParticles", p => p.Add<ParticleSystem>());
		Pool<AssembleEffectController>(pools, "AssembleEffect", p => p.Add<ParticleSystem>());
		// The unlock particles run for 2 seconds; the other particle pools keep the system's own
		// duration.
		Pool<UnlockVehicleParticleController>(pools, "UnlockVehicleParticles", p => p.Add<ParticleSystem>().duration = 2);

		GameObject flying = Obj("FlyingCoins");
		// The coin camera is placed 1000 units below the origin.
		flying.Add<FlyingCoinManager>().Set("coinCamera", Obj("CoinCamera", flying, 0, -1000, 0).Cam());

		Obj("AudioLevels").Add<AudioLevels>().musicVolume = 0.8f;
		GameObject music = Obj("Music");
		AudioSource track = music.Add<AudioSource>();
		track.clip = Sound("InGameMusic", 90);
		track.loop = true;
		music.Add<MusicController>().Set("audioInGame", track);

		Obj("SceneManager").Add<SceneManager>();
	}

	/// <summary>
	/// The pool object holds the T component of the prefab rather than its GameObject. Each call
	/// makes one prefab and one "&lt;name&gt;Pool" object under pools.
	/// </summary>
	static void Pool<T>(GameObject pools, string name, Action<GameObject> dress) where T : Poolable
	{
		GameObject prefab = Obj(name);
		dress(prefab);
		T poolable = prefab.Add<T>();
		Prefab(prefab);
		Obj(name + "Pool", pools).Add<GameObjectPoolController>().Set("prefab", poolable);
	}

	/// <summary>A vehicle for the lane drive: body, wheels, drop shadow and blinking lights.</summary>
	static LSVehicleController VehiclePrefab(string name)
	{
		GameObject vehicle = Obj(name + "Drive");
		vehicle.Add<Rigidbody>().isKinematic = true;
		vehicle.Box(2);
		Obj("Body", vehicle).Rend(Mat(name, Color.white));
		Transform[] wheels = new Transform[4];
		// The even/odd test gives x -0.8 or 0.8, and i < 2 gives z 1 or -1. So wheels 0 and 1 sit
		// at the front (z 1), left and right, and wheels 2 and 3 at the back (z -1).
		for (int i = 0; i < wheels.Length; i++) wheels[i] = Obj("Wheel", vehicle, i % 2 == 0 ? -0.8f : 0.8f, 0.3f, i < 2 ? 1 : -1).transform;
		Obj("Shadow", vehicle).Add<DropShadowController>().Set("height", 0.05f).Set("target", vehicle.transform);
		Light[] lights = { Obj("LightLeft", vehicle, -0.5f, 1.2f).Add<Light>(), Obj("LightRight", vehicle, 0.5f, 1.2f).Add<Light>() };
		// The lights list only "LSRoad", the lane drive level.
		vehicle.Add<VehicleLights>().Set("lights", lights).Set("enabledInLevels", new[] { "LSRoad" });
		LSVehicleController controller = vehicle.Add<LSVehicleController>()
			.Set("maxSpeed", 20f)
			.Set("acceleration", 0.4f)
			.Set("wheels", wheels);
		// The controller component is returned, which is what each LSVehicleData receives as
		// lsVehiclePrefab.
		return Prefab(controller);
	}
}
