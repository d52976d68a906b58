// "Build": a small house built in two steps from parts dragged off the part buttons of "UI".
using UnityEngine;
using static SceneBuilder;

public static partial class Levels
{
	static void Build()
	{
		GameObject root = Obj("Build");
		Camera main = Obj("MainCamera", root, 0, 2, -12).Cam(tag: "MainCamera");
		// Placed as the UI scene's camera, so it sees the part buttons where that one does.
		Camera ui = Obj("UICamera", root, 0, 1000, -1000 * UIScale).Cam(true, 1);

		GameObject structure = Obj("Structure", root);
		GameObject model = Obj("Model", structure);
		model.Add<StructureData>();
		Material ghost = Mat("Ghost", Color.white);
		StructurePartController[] step1 = Parts(model, "1-Walls", Vector3.zero, new[] { "Floor", "WallLeft", "WallRight" }, new[] { 0, -2, 2 }, new[] { 0f, 1.5f, 1.5f });
		StructurePartController[] step2 = Parts(model, "2-Roof", new Vector3(0, 30, 0), new[] { "Roof", "Chimney" }, new[] { 0, 1 }, new[] { 3.5f, 4.5f });
		// The two walls fit each other's spot.
		step1[1].Set("similarParts", new[] { step1[2] });
		step1[2].Set("similarParts", new[] { step1[1] });
		structure.Add<StructureController>()
			.Set("data", model.GetComponent<StructureData>())
			.Set("modelTransform", model.transform)
			.Set("ghostMaterial", ghost);

		GameObject hand = Obj("TutorialHand", root, -4, 0, -2);
		hand.Add<UITexture>();
		UITutorialController tutorial = Obj("Tutorial", root).Add<UITutorialController>()
			.Set("handTransform", hand.transform)
			.Set("traversePoints", new[] { Obj("HandStart", root, -5, 0).transform, Obj("HandEnd", root, 0, 1).transform })
			.Set("time", 1f)
			.Set("delay", 1f);

		Cheering(root);
		Obj("StartSound", root).Add<PlaySoundOnStart>().soundToPlay = SoundEffectID.Assemble;

		root.Add<BuildSceneController>()
			.Set("structureController", structure.GetComponent<StructureController>())
			.Set("mainCamera", main)
			.Set("uiCamera", ui)
			.Set("showTutorial", true)
			.Set("tutController", tutorial);
	}

	/// <summary>A build step named for its place in the order, with its parts at (x, y).</summary>
	static StructurePartController[] Parts(GameObject model, string name, Vector3 rotation, string[] names, int[] x, float[] y)
	{
		GameObject step = Obj(name, model);
		StructurePartController[] parts = new StructurePartController[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			GameObject part = Obj(names[i], step, x[i], y[i]);
			Obj("Mesh", part).Rend(Mat(names[i], Color.white));
			parts[i] = part.Add<StructurePartController>();
		}
		step.Add<BuildStepData>().Set("rotation", rotation).Set("parts", parts);
		return parts;
	}

	/// <summary>Characters that cheer when a part is placed.</summary>
	static CheerController Cheering(GameObject root)
	{
		Animation[] characters = new Animation[2];
		for (int i = 0; i < characters.Length; i++) characters[i] = Obj("Character", root, i * 6 - 3, 0, 4).Anim(Clip("Cheer", 1));
		return Obj("Cheer", root).Add<CheerController>().Set("characters", characters);
	}
}
