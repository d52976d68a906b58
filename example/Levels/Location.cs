// "Location": a quarry whose actions run in name order: a cutscene (a camera flight and two
// animations), a builder activity (the "Build" level loaded into the location) and a sliding
// activity (a wrecking ball swung by the slider against a boulder), then an outro on a timer. Objects in the location
// answer taps, and a door opens and closes.
using UnityEngine;
using static SceneBuilder;

public static partial class Levels
{
	static void Location()
	{
		GameObject root = Obj("Location");
		GameObject camObj = Obj("MainCamera", root, 0, 4, -14);
		camObj.Cam(tag: "MainCamera");
		camObj.Add<CameraController>();
		// A LayerMask of 1 is bit 0 only, so the camera input tests just the first layer.
		camObj.Add<CameraInputController>().Set("layers", (LayerMask)1);

		GameObject actions = Obj("Actions", root);
		actions.Add<LocationActionManager>();

		// The number prefix sets the order of the actions, so renaming an action can move it.
		GameObject cutscene = Obj("1-Cutscene", actions);
		// The flight ends at (0, 4, -14), the camera's own position, so the camera comes to rest
		// where it was placed.
		CameraActionData flight = new CameraActionData()
			.Set("traverseTransforms", new[] { Obj("FlightStart", root, -10, 8, -20).transform, Obj("FlightEnd", root, 0, 4, -14).transform })
			.Set("traverseTime", 3f)
			.Set("lookAtTarget", Obj("LookAt", root, 0, 2, 5).transform);
		cutscene.Add<LocationCutsceneData>()
			.Set("cameraAction", flight)
			.Set("animations", new[] { Animated(root, "Digger", "DiggerDig", 4f), Animated(root, "Worker", "WorkerWave", 1.5f) });

		GameObject build = Obj("2-Build", actions);
		// The builder controller goes on the same object as the activity data that refers to it.
		// The next action follows after 0.5 s.
		build.Add<LocationActivityData>().Set("timeToNextAction", 0.5f).Set("activityController", build.Add<LocationBuilderController>());

		GameObject sliding = Obj("3-Sliding", actions);
		// WreckingBall builds the crane, gate, lever and boulder, and returns the sliding
		// controller that this activity runs.
		sliding.Add<LocationActivityData>().Set("timeToNextAction", 0.5f).Set("activityController", WreckingBall(root, sliding));

		// The last action ends on its timer, whatever its animation does.
		Obj("4-Outro", actions).Add<LocationCutsceneData>()
			.Set("timeToNextAction", 1.5f)
			.Set("animations", new[] { Animated(root, "Flag", "FlagWave", 0.5f) });

		// The three tappable objects stand at x -6, -3 and 3. Each has a different order type:
		// Once, InOrder and Random.
		PointClick(root, "Windmill", LocationPointClickController.PointClickType.Once, -6);
		PointClick(root, "Bird", LocationPointClickController.PointClickType.InOrder, -3);
		PointClick(root, "Flower", LocationPointClickController.PointClickType.Random, 3);
		GameObject door = Obj("Door", root, 6, 1, 2);
		door.Box(2);
		door.Anim(Clip("DoorOpen", 1));
		door.Add<ToggleAnimationController>();

		Cheering(root);
		root.Add<LocationController>();
	}

	static LocationAnimationData Animated(GameObject root, string name, string clip, float length)
	{
		// x is name.Length - 6: "Digger" and "Worker" both land at 0, and "Flag" at -2.
		GameObject go = Obj(name, root, name.Length - 6, 0, 6);
		// The target animation is created empty; the clip is held in the data and not added to the
		// Animation.
		return go.Add<LocationAnimationData>().Set("clip", Clip(clip, length)).Set("target", go.Anim());
	}

	static void PointClick(GameObject root, string name, LocationPointClickController.PointClickType type, float x)
	{
		GameObject go = Obj(name, root, x, 1, 2);
		go.Add<LocationPointClickController>()
			.Set("type", type)
			.Set("animationClips", new[] { Clip(name + "A", 0.5f), Clip(name + "B", 0.5f) })
			.Set("audioClips", new[] { Sound(name + "Sound") });
		// The tap box is made a 2-unit cube.
		go.GetComponent<BoxCollider>().size = Vector3.one * 2;
	}

	/// <summary>The slider swings a wrecking ball at a boulder, opens a gate and scrubs a lever.</summary>
	static LocationSlidingController WreckingBall(GameObject root, GameObject activity)
	{
		GameObject crane = Obj("CranePivot", root, 0, 6, 10);
		crane.Add<Rigidbody>().isKinematic = true;
		// The ball hangs 5 below the pivot at (0, 6, 10), so it sits at (0, 1, 10).
		Obj("WreckingBall", crane, 0, -5).Box(1);
		GameObject gate = Obj("Gate", root, -8, 0, 10);
		GameObject lever = Obj("Lever", root, -4, 0, 10);
		Animation leverAnimation = lever.Anim(Clip("LeverPull", 2));
		LocationSlidingData[] targets =
		{
			new LocationSlidingData().Set("name", "Gate").Set("target", gate.transform).Set("positions", new[] { new Vector3(-8, 0, 10), new Vector3(-8, 3, 10) }).Set("rotations", new Vector3[0]),
			new LocationSlidingData().Set("name", "Crane").Set("target", crane.transform).Set("positions", new Vector3[0]).Set("rotations", new[] { new Vector3(0, 0, -60), new Vector3(0, 0, 60) }).Set("speed", 400f),
			new LocationSlidingData().Set("name", "Lever").Set("target", lever.transform).Set("positions", new Vector3[0]).Set("rotations", new Vector3[0]).Set("animation", leverAnimation),
		};
		LocationSlidingController controller = activity.Add<LocationSlidingController>()
			.Set("slidingTargets", targets)
			.Set("playSound", true)
			.Set("soundsToPlay", new[] { SoundEffectID.WreckingBallSwingLeft, SoundEffectID.WreckingBallSwingRight });

		GameObject stars = Obj("Stars");
		stars.Add<ParticleSystem>();
		GameObject starPool = Obj("StarPool", root);
		// The star pool's prefab is a particle object carrying an AssembleEffectController.
		starPool.Add<GameObjectPoolController>().Set("prefab", Prefab(stars.Add<AssembleEffectController>()));
		GameObject boulder = Obj("Boulder", root, 3.6f, 2.5f, 10);
		boulder.Box(1.5f);
		GameObject graphics = Obj("BoulderMesh", boulder);
		graphics.Rend(Mat("Rock", Color.gray));
		// The boulder stands at (3.6, 2.5, 10). It has health 3 and three 1 × 1 textures, and
		// links back to the sliding controller.
		boulder.Add<BoulderController>()
			.Set("slidingController", controller)
			.Set("starPool", starPool.GetComponent<GameObjectPoolController>())
			.Set("crashParticles", Particles(Obj("Crash", boulder), false))
			.Set("health", 3)
			.Set("graphics", graphics)
			.Set("tex", new[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) });
		return controller;
	}
}
