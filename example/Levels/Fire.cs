// "Fire": a helicopter puts out two groups of burning trees. The slider flies it on an arc around
// the current group; facing a burning tree, its hose sprays until the fire is out.
using UnityEngine;
using static SceneBuilder;

public static partial class Levels
{
	static void Fire()
	{
		GameObject root = Obj("FireScene");
		GameObject camObj = Obj("MainCamera", root);
		camObj.Cam(tag: "MainCamera");
		camObj.Add<EnableCameraDepthInForward>();
		GameObject viewport = Obj("HoseCamera", root);
		// The hose camera's UIViewport spans the corners (-4, 4) and (4, 0) in the scene root's
		// space.
		viewport.Cam(true, 1);
		viewport.Add<UIViewport>().Set("topLeft", Obj("ViewTopLeft", root, -4, 4).transform).Set("bottomRight", Obj("ViewBottomRight", root, 4, 0).transform);
		// "Grove" sits at x 0 with three trees and "Orchard" at x 40 with two. The helicopter
		// starts on groups[0], and the scene controller receives both groups in this order.
		FireController[] groups = { FireGroup(root, "Grove", 0, 3), FireGroup(root, "Orchard", 40, 2) };

		// The helicopter is made outside the scene root. Its mesh sits on Roll, nested inside
		// Pitch and Yaw, so each axis has its own transform.
		GameObject heli = Obj("Helicopter");
		heli.Anim(Clip("Turn0", 1), Clip("Turn0Flipped", 1));
		Obj("Roll", Obj("Pitch", Obj("Yaw", heli))).Rend(Mat("Helicopter", Color.red));
		GameObject hose = Obj("Hose", heli, 0, -0.5f, 0.5f);
		FireHose fireHose = hose.Add<FireHose>().Set("system", Particles(hose, true));
		HelicopterController helicopter = heli.Add<HelicopterController>().Set("controller", groups[0]).Set("hose", fireHose);

		GameObject move = Obj("HelicopterMove", root);
		move.Anim(Clip("Turn1", 1));
		HelicopterAnimationMove helicopterMove = move.Add<HelicopterAnimationMove>()
			.Set("helicopter", helicopter)
			.Set("lastTurnCurve", Curve(0, 0, 1, 1))
			.Set("lastTurnMovementCurve", Curve(0, 0, 0.5f, 1, 1, 0));

		root.Add<FireSceneController>().Set("fires", groups).Set("helicopter", helicopter).Set("helicopterMove", helicopterMove);
	}

	/// <summary>Burning trees in a row, left to right, with the helicopter's side to the front.</summary>
	static FireController FireGroup(GameObject root, string name, float x, int trees)
	{
		GameObject group = Obj(name, root, x);
		GameObject pivot = Obj(name + "Pivot", group);
		// The pivot is turned 180° about y.
		pivot.transform.localRotation = Quaternion.Euler(0, 180, 0);
		// The group's camera pivot sits 6 up and 14 back, tilted 15° downward.
		GameObject cameraPivot = Obj(name + "CameraPivot", group, 0, 6, -14);
		cameraPivot.transform.localRotation = Quaternion.Euler(15, 0, 0);
		Fire[] fires = new Fire[trees];
		for (int i = 0; i < trees; i++)
		{
			// Trees are spaced 3 apart and centred on the group. With 3 trees, i = 0, 1, 2 gives x
			// -3, 0, 3; with 2 trees, it gives -1.5 and 1.5.
			GameObject tree = Obj(name + "Tree", group, (i - (trees - 1) * 0.5f) * 3);
			tree.Box(2);
			// Each tree gets a material from its own Mat call, with a _FireColor of orange set on
			// it.
			Material bark = Mat("Tree", new Color(0.4f, 0.3f, 0.2f));
			bark.SetColor("_FireColor", new Color(1, 0.5f, 0));
			Transform[] flames = new Transform[3];
			// Three flame transforms stand at heights 1, 2 and 3 above the tree.
			for (int f = 0; f < flames.Length; f++) flames[f] = Obj("Flame", tree, 0, 1 + f).transform;
			fires[i] = tree.Add<Fire>()
				.Set("_target", tree.transform)
				.Set("treeModel", Obj("TreeModel", tree).Rend(bark))
				.Set("fireParticles", Particles(Obj("Flames", tree), true))
				.Set("fireOutParticles", Particles(Obj("FireOut", tree), false))
				.Set("fireSmokeParticles", Particles(Obj("Smoke", tree), true))
				.Set("models", flames)
				.Set("treeBounceCurve", Curve(0, 0, 0.5f, 0.3f, 1, 0))
				.Set("coinAmount", 5);
		}
		return group.Add<FireController>().Set("_pivot", pivot.transform).Set("_cameraPivot", cameraPivot.transform).Set("fires", fires);
	}
}
