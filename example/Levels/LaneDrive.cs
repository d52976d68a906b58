// "LSRoad": the lane drive between locations. The selected vehicle of "Data" drives down random
// track pieces to the goal; coins lie on the path and obstacles in the other lanes.
using UnityEngine;
using static SceneBuilder;

public static partial class Levels
{
	static void LaneDrive()
	{
		GameObject root = Obj("LaneShifter");

		// The rig starts at (0, 4, -8), the same value as its offset.
		GameObject rig = Obj("CameraRig", root, 0, 4, -8);
		Camera cam = rig.Cam(tag: "MainCamera");
		rig.Add<Rigidbody>().isKinematic = true;
		rig.Add<LSCameraController>().Set("offset", new Vector3(0, 4, -8)).Set("drivingCamera", cam);

		GameObject tracks = Obj("Track", root);
		// The track manager gets two ordinary pieces, a separate end piece and a count of five.
		tracks.Add<LSTrackPartManager>()
			.Set("lsTrackPrefabs", new[] { TrackPiece("RoadStraight", false), TrackPiece("RoadBridge", false) })
			.Set("endLsTrackPrefab", TrackPiece("RoadEnd", true))
			.Set("numTracks", 5);

		GameObject coin = Obj("Coin");
		// The coin is a trigger box with a kinematic Rigidbody. It has a normal 1 s spin clip and
		// a 0.25 s quick spin clip.
		coin.Box(1, true);
		coin.Add<Rigidbody>().isKinematic = true;
		coin.Anim(Clip("coin_spin", 1), Clip("coin_quick_spin", 0.25f));
		coin.Add<CoinController>().Set("coinRenderer", Obj("CoinMesh", coin).Rend(Mat("Coin", Color.yellow)));
		// The spawner is given 40 coins 3 units apart and two obstacle prefabs, rocks and barrels.
		Obj("Spawner", root).Add<LSObjectSpawnerController>()
			.Set("coinPrefab", Prefab(coin))
			.Set("obstaclePrefab", new[] { Obstacle("Rocks"), Obstacle("Barrels") })
			.Set("numCoins", 40)
			.Set("coinDist", 3f);

		GameObject chase = Obj("ChaseTruck");
		chase.Add<LSChaseObjectController>();

		Camera uiCam;
		GameObject ui = UIRootObj("LaneUI", out uiCam);
		// The arrows stand at x -500 and 500, 250 below the centre of the UI root.
		GameObject left = Button("LeftArrow", ui.transform, -500, -250), right = Button("RightArrow", ui.transform, 500, -250);
		LSUIPanelController arrows = ui.Add<LSUIPanelController>().Set("btnLeftArrow", left).Set("btnRightArrow", right);
		foreach (GameObject arrow in new[] { left, right })
		{
			arrow.Add<UIPopInTweenController>().Set("offset", new Vector3(0, -300, 0)).Set("startOut", true);
			// Each arrow starts 300 units below its place and calls PressArrowBtn on the panel
			// controller through SceneButton.
			arrow.Add<SceneButton>().Set("target", arrows).Set("method", "PressArrowBtn");
		}

		// Three lanes 3 units apart, with the chase truck prefab enabled.
		root.Add<LaneShifterController>()
			.Set("numLanes", 3)
			.Set("laneDist", 3f)
			.Set("vehicleToChasePrefab", Prefab(chase))
			.Set("enableChase", true);
	}

	/// <summary>A 50-unit piece of road; the end piece holds the goal trigger.</summary>
	static LSTrackPartController TrackPiece(string name, bool isEnd)
	{
		GameObject piece = Obj(name);
		// The road mesh is centred 25 units ahead, in the middle of the piece.
		Obj("Road", piece, 0, 0, 25).Rend(Mat(name, Color.gray));
		if (isEnd)
		{
			GameObject goal = Obj("Goal", piece, 0, 1, 10);
			goal.tag = "LS Goal";
			// The goal is tagged "LS Goal" and has a 12 × 4 × 2 trigger, 10 units into the end
			// piece.
			goal.Box(1, true).size = new Vector3(12, 4, 2);
			GameObject rocks = Obj("GoalRocks", piece, 0, 0, 14);
			Rigidbody[] parts = { Obj("Rock", rocks, -2).Add<Rigidbody>(), Obj("Rock", rocks, 2).Add<Rigidbody>() };
			// The two goal rocks sit at x -2 and 2, 14 units in. They are given a force of 300 and
			// a radius of 5.
			rocks.Add<ExplodingRock>().Set("parts", parts).Set("force", 300f).Set("radius", 5f);
		}
		return Prefab(piece.Add<LSTrackPartController>());
	}

	/// <summary>Pieces that stay put until the obstacle is hit, and its shadow.</summary>
	static GameObject Obstacle(string name)
	{
		GameObject obstacle = Obj(name);
		obstacle.Box(1.5f, true);
		// Three kinematic pieces stand at x -1, 0 and 1, half a unit up, inside the obstacle's 1.5
		// trigger box.
		for (int i = 0; i < 3; i++)
		{
			GameObject piece = Obj("Piece", obstacle, i - 1, 0.5f);
			piece.Add<Rigidbody>().isKinematic = true;
			piece.Rend(Mat(name, Color.red));
		}
		Obj("shadow", obstacle).Rend(Mat("Shadow", Color.black));
		obstacle.Add<LSObstacleController>();
		return Prefab(obstacle);
	}
}
