// "UI": the panels, the map with its destinations and roads, the coin counter, the build's part
// buttons, the slider panel, the screen wipe and the other overlays, under one UI root.
using UnityEngine;
using static SceneBuilder;

public static partial class Levels
{
	/// <summary>The map's destinations in order: where each becomes visible, and its level.</summary>
	public static readonly string[,] Destinations =
	{
		{ "StartScene", "VehicleSelector" },
		{ "VehicleSelector", "Location" },
		{ "Location", "Cutscene" },
		{ "Cutscene", "Fire" },
		{ "Fire", "Surfer" },
		{ "Surfer", "PeekABoo" },
	};

	/// <summary>The lane drive between locations.</summary>
	public const string DriveLevel = "LSRoad";

	/// <summary>
	/// Builds the UI scene: one UI root holding the UIManager, every panel and overlay, and the
	/// input capture. The AudioListener goes on the UI root's camera.
	/// </summary>
	static void UI()
	{
		Camera cam;
		GameObject root = UIRootObj("UI", out cam);
		cam.gameObject.Add<AudioListener>();
		UIManager manager = root.Add<UIManager>();

		GameObject tutorial = Obj("VehicleTutorialPanel", root);
		UIVehicleSelectorTutorialController tutorialPanel = tutorial.Add<UIVehicleSelectorTutorialController>()
			.Set("uiCamera", cam)
			.Set("sprite", Obj("Pointer", tutorial).Add<UISprite>())
			.Set("target", Obj("PointerTarget", tutorial, 0, -150).transform)
			.Set("targetCamera", cam);
		// The vehicle tutorial is both the manager's first panel and the target of the panel
		// button at the end of this method.
		manager.firstPanel = tutorialPanel;

		SlidingPanel(root);
		Map(root);

		// Positions under a UI root are in pixels, since UIRootObj scales the root by 2/720. For
		// example, x 560 ends up 560 × 2/720 ≈ 1.56 world units right of the root's centre.
		GameObject counter = Obj("CoinCounter", root, 560, 320);
		counter.Add<UIPopInTweenController>().Set("offset", new Vector3(0, 150, 0)).Set("startOut", true);
		counter.Add<UICoinCounterController>()
			.Set("defaultShowTime", 2)
			.Set("lbl", Obj("CoinLabel", counter).Add<UILabel>())
			.Set("sprite", Obj("CoinIcon", counter, -60, 0).Add<UISprite>());

		GameObject parts = Obj("PartsPanel", root, -640, 0);
		// A null parent leaves the part button outside the UI root. Only its
		// UIStructurePartController is handed to the panel, as the prefab to copy.
		GameObject partButton = Button("PartButton", null, 0, 0);
		partButton.Add<UIStructurePartController>();
		Prefab(partButton);
		parts.Add<UIStructurePartsPanelController>()
			.Set("structurePartPrefab", partButton.GetComponent<UIStructurePartController>())
			.Set("structurePartsParent", parts.transform);

		GameObject wipe = Obj("ScreenWipe", root);
		// The UITexture the wipe drives is added to the wipe's own object.
		wipe.Add<UIScreenWipeController>()
			.Set("texture", wipe.Add<UITexture>())
			.Set("endValues", new Vector2(1, 0.02f))
			.Set("transitionTime", 0.5f);

		GameObject overlays = Obj("Overlays", root);
		overlays.Add<UIOverlayManager>().Set("fadeSeconds", 0.3f).Set("background", Obj("OverlayBackground", overlays).Add<UITexture>());
		GameObject fade = Obj("FadeLayer", root);
		fade.Add<UIFadeLayerController>().Set("fadeTexture", Obj("FadeTexture", fade).Add<UITexture>());
		GameObject colour = Obj("ColorOverlay", root);
		Obj("ColorTexture", colour).Add<UITexture>().color = Color.clear;
		colour.Add<UIColorOverlayController>();

		GameObject input = Obj("CInput", root);
		GameObject capture = Obj("CaptureButton", input);
		// A 2000-pixel box is wider than the 720-pixel height the root's scale is based on, so the
		// capture button spans the screen's height.
		capture.Box(2000);
		capture.Add<CInputButton>();
		input.Add<CInput>();

		Button("SkipButton", root.transform, 560, -300).Add<UISkipButton>();
		// Both corner buttons are given the root's transform directly. Coordinates ±560, -300 put
		// them in the lower corners.
		Button("PanelButton", root.transform, -560, -300).Add<UIChangePanelButton>().targetPanel = tutorialPanel;
	}

	/// <summary>
	/// Builds the slider panel with its hand tutorial. The slider's 400-pixel box centred at x 0
	/// spans -200 to 200. The hand's points at x -150 and 150 lie inside that span, on the slider's
	/// own row at y -250.
	/// </summary>
	static void SlidingPanel(GameObject root)
	{
		GameObject panel = Obj("SlidingPanel", root);
		GameObject sliderObj = Obj("Slider", panel, 0, -250);
		sliderObj.Box(400);
		sliderObj.Add<UIPopInTweenController>().Set("offset", new Vector3(0, -300, 0)).Set("startOut", true);
		UISlider slider = sliderObj.Add<UISlider>();
		Obj("Thumb", sliderObj).Box(60);
		GameObject hand = Obj("Hand", panel);
		hand.Add<UITexture>();
		// The order matters: the first point is where the hand starts and the second is where it
		// goes.
		Transform[] points = { Obj("HandFrom", panel, -150, -250).transform, Obj("HandTo", panel, 150, -250).transform };
		UITutorialController tutorial = Obj("SlideTutorial", panel).Add<UITutorialController>()
			.Set("handTransform", hand.transform)
			.Set("traversePoints", points)
			.Set("time", 1f)
			.Set("delay", 0.5f);
		panel.Add<UISlidingActivityPanelController>().Set("slider", slider).Set("tutorialController", tutorial);
	}

	/// <summary>
	/// Builds one map button and one road per row of Destinations, then links each destination to
	/// the next in row order.
	/// </summary>
	static void Map(GameObject root)
	{
		GameObject panel = Obj("MapPanel", root);
		GameObject mapButton = Button("MapButton", panel.transform, -560, 300);
		UIMapButton button = mapButton.Add<UIMapButton>();
		GameObject map = Obj("Map", panel);
		map.Add<UIAnchor>().pixelOffset = new Vector2(0, 40);
		GameObject grey = Obj("GreyBackground", panel);
		grey.Add<UISprite>().color = Color.clear;
		grey.Box(2000);

		int count = Destinations.GetLength(0);
		UIMapDestination[] destinations = new UIMapDestination[count];
		for (int i = 0; i < count; i++)
		{
			// Buttons step 180 pixels right per row and alternate between y -60 and y 60. Row 0
			// ("Location") sits at (-450, -60), row 1 at (-270, 60) and row 5 ("PeekABoo") at
			// (450, 60).
			GameObject d = Button("Map" + Destinations[i, 1], map.transform, -450 + 180 * i, (i % 2) * 120 - 60);
			GameObject sparkle = Obj("Sparkle", d);
			sparkle.Add<ParticleSystem>();
			// Road i is centred halfway between button i and button i + 1. For i = 0 it sits at
			// -360, between -450 and -270.
			UIMapRoad road = Obj("Road", map, -360 + 180 * i, 0).Add<UIMapRoad>();
			road.gameObject.Add<UISprite>();
			destinations[i] = d.Add<UIMapDestination>()
				.Set("_visibleAtSceneName", Destinations[i, 0])
				.Set("_sceneName", Destinations[i, 1])
				.Set("_lsSceneName", DriveLevel)
				.Set("roads", i < count - 1 ? new[] { road } : new UIMapRoad[0])
				.Set("isInitiallyUnlocked", false)
				.Set("particles", sparkle.Add<ParticleRandomStartColor>());
		}
		// This is a second loop because destination i + 1 does not exist yet while the first loop
		// is at i. The last destination is left with no destination set.
		for (int i = 0; i < count - 1; i++) destinations[i].Set("destination", destinations[i + 1]);

		panel.Add<UIMapPanelController>()
			.Set("mapButton", button)
			.Set("mapObj", map)
			.Set("unlockMapButtonAt", destinations[1])
			.Set("inoutCurve", Curve(0, 0, 1, 1))
			.Set("grayBackground", grey.GetComponent<UISprite>())
			.Set("destinations", destinations);
	}
}
