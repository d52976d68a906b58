// "Cutscene": three clips played in order; the middle one is pushed along with the slider, which
// snaps back three times while the fire shrinks, then plays out as the fire goes out and the
// second music track starts. The scene holds its own copy of the UI, as its script loads only
// "Data".
using UnityEngine;
using static SceneBuilder;

public static partial class Levels
{
	static void Cutscene()
	{
		GameObject root = Obj("Cutscene");
		Obj("MainCamera", root, 0, 3, -10).Cam(tag: "MainCamera");
		AnimationClip extinguish = Clip("Extinguish", 2);
		root.Anim(Clip("Arrive", 2), extinguish, Clip("Celebrate", 2));

		GameObject fire = Obj("Fire", root, 0, 0, 5);
		Transform[] flames = new Transform[4];
		for (int i = 0; i < flames.Length; i++) flames[i] = Obj("Flame", fire, i - 1.5f).transform;
		InteractiveFire interactiveFire = fire.Add<InteractiveFire>()
			.Set("extinguisher", Particles(Obj("Extinguisher", root, 0, 1, 0), false))
			.Set("transforms", flames)
			.Set("endEnable", new[] { Particles(Obj("Steam", fire), false) })
			.Set("endDisable", new[] { Obj("Smoke", fire).Add<ParticleSystem>() });

		GameObject fx = Obj("SliderFX", root);
		AudioSource[] sources = new AudioSource[4];
		for (int i = 0; i < sources.Length; i++) sources[i] = Obj("Source", fx).Add<AudioSource>();
		fx.Add<SliderFX>()
			.Set("loopSounds", new[] { Sound("SlideLoop1", 4), Sound("SlideLoop2", 4), Sound("SlideLoop3", 4), Sound("SlideLoop4", 4) })
			.Set("snapSounds", new[] { Sound("SnapBack1"), Sound("SnapBack2"), Sound("SnapBack3"), Sound("SnapBack4") })
			.Set("semisuccessSounds", new[] { Sound("AlmostThere1"), Sound("AlmostThere2"), Sound("AlmostThere3") })
			.Set("semisuccessSoundsDelay", new[] { 0.3f, 0.3f, 0.3f, 0.3f })
			.Set("isSemisuccessEnabled", true)
			.Set("loop", sources[0])
			.Set("snapBack", sources[1])
			.Set("semisuccess", sources[2])
			.Set("success", sources[3]);

		Music(root, "Music1", true);
		Music(root, "Music2", false);

		GameObject[] vehicles = new GameObject[VehicleNames.Length];
		for (int i = 0; i < vehicles.Length; i++) vehicles[i] = Obj(VehicleNames[i] + "InCutscene", root, 3);
		Obj("CutsceneVehicle", root).Add<CutSceneVehicle>().Set("vehicles", vehicles);

		root.Add<CutsceneController>()
			.Set("interactiveClips", new[] { extinguish })
			.Set("callbackComponent", interactiveFire)
			.Set("callbackMethod", "Call")
			.Set("hasTwoMusicTracks", true)
			.Set("sliderSounds", true);
		UI();
	}

	static void Music(GameObject root, string name, bool autoPlay)
	{
		GameObject music = Obj(name, root);
		music.Add<AudioSource>().clip = Sound(name + "Track", 60);
		music.Add<MusicDelayController>().autoPlay = autoPlay;
	}
}
