// "Surfer": after the intro, the slider steers the surfer across the track while rows of coins
// scroll toward it, rising as they come; a dolphin jumps after each group of coins.
using UnityEngine;
using static SceneBuilder;

public static partial class Levels
{
	/// <summary>
	/// Builds the Surfer scene under one root. The track, the steering UI and the scene controller
	/// all get the one SurferController made here, so all three act on the same surfer.
	/// </summary>
	static void Surfer()
	{
		GameObject root = Obj("SurferScene");
		GameObject camObj = Obj("MainCamera", root, 0, 8, -30);
		camObj.Cam(tag: "MainCamera");

		GameObject surfer = Obj("Surfer", root);
		Obj("Board", surfer, 0, 2).Box(1.5f);
		// The edges are children of the root, not of the surfer, so they stay where they are while
		// it moves. GetPosition lerps between them: slider 0 gives x -4, 0.5 gives x 0 and 1 gives
		// x 4. Set looks fields up by name, so a misspelt name throws MissingMemberException while
		// the scene is built.
		SurferController controller = surfer.Add<SurferController>()
			.Set("leftEdge", Obj("LeftEdge", root, -4).transform)
			.Set("rightEdge", Obj("RightEdge", root, 4).transform);
		camObj.Add<LookAtController>().Set("lookAtTransform", surfer.transform);
		GameObject shadow = Obj("SurferShadow", root);
		shadow.Add<followYCoordinate>().Set("target", surfer.transform).Set("offset", new Vector3(0, 0.05f, 0));

		// The coin and the dolphin get no parent because they go through Prefab below, and the
		// track is given what Prefab returns rather than these objects.
		GameObject coin = Obj("SurferCoin");
		coin.Box(1, true);
		// In Unity, trigger events need a Rigidbody on one of the two colliders. Being kinematic
		// keeps physics from moving the coin.
		coin.Add<Rigidbody>().isKinematic = true;
		// Anim makes the first clip the default, so coin_spin plays unless coin_quick_spin is
		// asked for by name.
		coin.Anim(Clip("coin_spin", 1), Clip("coin_quick_spin", 0.25f));
		coin.Add<SurferCoinController>()
			.Set("coinRenderer", Obj("CoinMesh", coin).Rend(Mat("Coin", Color.yellow)))
			.Set("shadowRenderer", Obj("CoinShadow", coin, 0, -2).Rend(Mat("Shadow", Color.black)))
			.Set("isParticlesEnabled", false);
		GameObject dolphin = Obj("Dolphin");
		dolphin.Anim(Clip("DolphinJump", 1.5f));
		dolphin.Add<SurferAnimationTrigger>();
		Obj("Track", root).Add<SurferTrackController>()
			.Set("controller", controller)
			.Set("coinPrefab", Prefab(coin))
			.Set("animationTriggerPrefab", Prefab(dolphin))
			.Set("endObj", Obj("TrackEnd", root))
			.Set("_speed", 8f)
			.Set("height", 2f)
			.Set("distanceBetweenCoins", 3f)
			.Set("minimumNumberOfCoinsPerRow", 2)
			.Set("maximumNumberOfCoinsPerRow", 5)
			.Set("distanceBetweenCoinGroups", 6f)
			.Set("maximumCoinGroupsCount", 6);

		Camera uiCam;
		GameObject ui = UIRootObj("SurferUI", out uiCam);
		GameObject slider = Obj("SurferSlider", ui, 0, -250);
		slider.Box(400);
		GameObject steering = Obj("Steering", ui);
		SurferUIController uiController = steering.Add<SurferUIController>().Set("controller", controller).Set("slider", slider.Add<UISlider>());

		GameObject intro = Obj("Intro", root);
		intro.Anim(Clip("SurferIntro", 6));
		// The field name is passed exactly as the class spells it ("cameraTargetPositon"); Set
		// would throw for any other spelling.
		root.Add<SurferSceneController>()
			.Set("surferController", controller)
			.Set("uiController", uiController)
			.Set("animationObj", intro.GetComponent<Animation>())
			.Set("cameraTargetPositon", Obj("CameraTarget", root, 0, 6, -20).transform);
	}
}
