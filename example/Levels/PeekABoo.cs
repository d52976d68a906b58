// "PeekABoo": three covers to drag aside with a finger; the character hides behind the last one
// and appears when that one is pulled too. A toy box opens and closes when tapped.
using UnityEngine;
using static SceneBuilder;

public static partial class Levels
{
	static void PeekABoo()
	{
		GameObject camObj = Obj("MainCamera", (Transform)null, 0, 2, -12);
		camObj.Cam(tag: "MainCamera");
		camObj.Add<CameraInputController>().Set("layers", (LayerMask)1);

		GameObject root = Obj("PeekABoo");
		for (int i = 0; i < 3; i++)
		{
			float x = (i - 1) * 4;
			GameObject cover = Obj("Cover" + (i + 1), root, x, 1);
			cover.Box(2);
			cover.Rend(Mat("Bush", new Color(0, 0.6f, 0)));
			cover.Add<PeekABooPartController>().Set("hidingPos", Obj("HidingPlace", cover, 0, 0, 1).transform);
			Obj("Cloud" + (i + 1), (Transform)null, x, 6);
		}
		GameObject model = Obj("PrincessModel", (Transform)null, 0, -10);
		model.transform.localScale = Vector3.zero;
		GameObject toybox = Obj("Toybox", (Transform)null, 7, 0, 1);
		toybox.Box(1.5f);
		toybox.Anim(Clip("ToyboxOpen", 0.5f));
		toybox.Add<ToggleAnimationController>();

		root.Add<PeekABooController>()
			.Set("princessModel", model)
			.Set("princess", Obj("Princess", root, 0, 0, 2).Add<PeekABooPrincessController>().Set("target", model.transform));
	}
}
