// Level 0 (the load screen), "Main" (the start screen) and the first-run reset level.
using UnityEngine;
using static SceneBuilder;

public static partial class Levels
{
	static void LoadScreen()
	{
		Camera cam;
		GameObject root = UIRootObj("LoadScreen", out cam);
		root.Add<UIRootHelper>();
		UISprite[] coins = new UISprite[10];
		// The ten coins run from x -270 to 270 in steps of 60; i = 9 gives -270 + 540 = 270. They
		// sit 250 below the centre.
		for (int i = 0; i < coins.Length; i++) coins[i] = Obj("ProgressCoin", root, -270 + 60 * i, -250).Add<UISprite>();
		UISprite logo = Obj("Logo", root, 0, 120).Add<UISprite>();
		UISprite subLogo = Obj("SubLogo", root, 0, -60).Add<UISprite>();
		Obj("LoadPanel", root).Add<UILoadPanelController>()
			.Set("coinSprites", coins)
			.Set("legoLogo", logo)
			.Set("juniorsLogo", subLogo)
			.Set("myCam", cam)
			.Set("downloadObbFile", GooglePlayDownloader.ExpansionFolder != null);
	}

	static void StartScreen()
	{
		Camera cam;
		GameObject root = UIRootObj("Main", out cam);
		GameObject screen = Obj("StartScreen", root);
		screen.Add<UISprite>();
		// The 2000-unit box gives the full-screen sprite a collider, which Host's tap requires
		// before it delivers touches to a UI object.
		screen.Box(2000);
		screen.Add<StartSceneController>();
		// The website button sits at (540, -300) on the UI root.
		Button("WebsiteButton", root.transform, 540, -300).Add<OpenWebSite>().url = "http://www.example.com/parents";
		Obj("Tones", root).Add<ShepardToneEffect>().Set("clip", Sound("Tone", 0.3f));
	}

	static void FirstRunReset()
	{
		// The reset level holds only a DummySceneController object.
		Obj("FirstRunReset").Add<DummySceneController>();
	}
}
