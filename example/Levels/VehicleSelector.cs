// "VehicleSelector": one option per vehicle of "Data", dark with a price sign while locked; the
// choose and price buttons; each locked vehicle is built from its parts once paid for.
using UnityEngine;
using static SceneBuilder;

public static partial class Levels
{
	/// <summary>
	/// Builds the vehicle selector: one tappable option per entry of VehicleNames, a scrollable UI
	/// panel, and the choose and price buttons. All of these are tied to a single
	/// VehicleSelectorController.
	/// </summary>
	static void VehicleSelector()
	{
		GameObject root = Obj("VehicleSelector");
		GameObject camObj = Obj("MainCamera", root, 0, 10, -16);
		camObj.transform.localRotation = Quaternion.Euler(20, 0, 0);
		Camera main = camObj.Cam(tag: "MainCamera");
		// A LayerMask of 1 sets only bit 0, so the camera input considers only Unity's Default
		// layer.
		camObj.Add<CameraInputController>().Set("layers", (LayerMask)1);

		Camera uiCam;
		GameObject ui = UIRootObj("VehicleSelectorUI", out uiCam);
		GameObject panel = Obj("VehiclePanel", ui);
		// The panel clips to a 1000 × 200 pixel region centred on it. The bounds collider below is
		// made 2000 pixels wide.
		panel.Add<UIPanel>().baseClipRegion = new Vector4(0, 0, 1000, 200);
		panel.Add<UIScrollView>();
		BoxCollider bounds = Obj("PanelBounds", panel).Box();
		bounds.size = new Vector3(2000, 200, 1);

		GameObject buttons = Obj("VehicleButtons", ui);
		// Both buttons share one spot. The panel controller gets their pop-in tweens, which start
		// out (startOut true), rather than the buttons themselves.
		GameObject choose = Button("ChooseButton", buttons.transform, 0, -250);
		GameObject price = Button("PriceButton", buttons.transform, 0, -250);
		Obj("PriceLabel", price).Add<UILabel>();
		foreach (GameObject b in new[] { choose, price }) b.Add<UIPopInTweenController>().Set("offset", new Vector3(0, -300, 0)).Set("startOut", true);
		UIVehicleSelectorPanelController buttonPanel = buttons.Add<UIVehicleSelectorPanelController>()
			.Set("chooseBtn", choose.GetComponent<UIPopInTweenController>())
			.Set("priceBtn", price.GetComponent<UIPopInTweenController>());

		VehicleOptionController[] options = new VehicleOptionController[VehicleNames.Length];
		// Options sit 8 units apart, starting at -8: i = 0 gives x -8, i = 1 gives 0, i = 2 gives
		// 8. These are the ends of cameraXBounds.
		for (int i = 0; i < options.Length; i++) options[i] = VehicleOption(root, VehicleNames[i], (i - 1) * 8);
		Cheering(root);

		VehicleSelectorController selector = root.Add<VehicleSelectorController>()
			.Set("cameraXBounds", new Vector2(-8, 8))
			.Set("cameraTransform", camObj.transform)
			.Set("uiDraggableTransform", panel.transform)
			.Set("uiBoundsCollider", bounds)
			.Set("vehicleSelectorController", buttonPanel)
			.Set("vehicles", options)
			.Set("matBlack", Mat("Black", Color.black))
			.Set("mainCamera", main)
			.Set("uiCamera", uiCam);
		// SceneButton calls the method by name with RequireReceiver, so renaming StartLaneShifter
		// or UnlockVehicle on the selector makes the click report a missing receiver.
		choose.Add<SceneButton>().Set("target", selector).Set("method", "StartLaneShifter");
		price.Add<SceneButton>().Set("target", selector).Set("method", "UnlockVehicle");
	}

	/// <summary>A vehicle to tap: its model built from two parts, its shadow and its price sign.</summary>
	static VehicleOptionController VehicleOption(GameObject root, string name, float x)
	{
		// The 4-unit box is what a tap on the option hits.
		GameObject option = Obj(name + "Option", root, x);
		option.Box(4);
		GameObject vehicle = Obj(name + "Model", option);
		GameObject model = Obj("Model", vehicle);
		model.Add<StructureData>();
		StructurePartController[] parts = Parts(model, "1-Body", new Vector3(0, 20, 0), new[] { name + "Cab", name + "Back" }, new[] { -1, 1 }, new[] { 1f, 1f });
		// GetComponentInChildren returns only the first BuildStepData found under the model, so
		// only that step is shown from the start.
		model.GetComponentInChildren<BuildStepData>().Set("isHiddenFromStart", false);
		vehicle.Add<StructureController>()
			.Set("data", model.GetComponent<StructureData>())
			.Set("modelTransform", model.transform)
			.Set("ghostMaterial", Mat("Ghost", Color.white))
			.Set("returnToInitialRotationAfterCompletion", true);
		// Only the first vehicle name gets a beacon light, enabled just in the VehicleSelector
		// level.
		if (name == VehicleNames[0])
		{
			Light[] lights = { Obj("Beacon", vehicle, 0, 2.5f).Add<Light>() };
			vehicle.Add<VehicleLights>().Set("lights", lights).Set("enabledInLevels", new[] { "VehicleSelector" });
		}
		GameObject shadow = Obj(name + "Shadow", option, 0, 0.01f);
		// The shadow is black at half alpha and is raised 0.01 above the option's origin.
		shadow.Rend(Mat("Shadow", new Color(0, 0, 0, 0.5f)));
		GameObject sign = Obj(name + "Sign", option, 0, 3.5f);
		VehicleSign vehicleSign = sign.Add<VehicleSign>().Set("_textMesh", Obj("Price", sign).Add<TextMesh>());
		return option.Add<VehicleOptionController>()
			.Set("vehicleObj", vehicle)
			.Set("vehicleShadowObj", shadow)
			.Set("sign", vehicleSign);
	}
}
