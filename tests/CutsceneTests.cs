/*
 * Drives the Cutscene level by setting the activity panel's slider and running time. It checks the
 * flame's x scale, the slider value, the Extinguish clip time and the sound, animation and
 * particle lines the engine logs. Flame and Slider look their objects up again on every read.
 */
using UnityEngine;
using Xunit;

public class CutsceneTests : GameTest
{
	static float Flame { get { return GameObject.Find("Flame").transform.localScale.x; } }
	static UISlider Slider { get { return UISlidingActivityPanelController.Instance.Slider; } }

	[Fact]
	public void ThreePushesSnapBackThenAPushToTheEndPutsTheFireOutAndTheSceneEnds()
	{
		Start("Cutscene", 3);
		Assert.Contains("animation Extinguish", EngineHost.Lines);

		// Each of these pushes is expected to snap back in turn. After push i the flame is (3 −
		// i)/4 of full scale: 0.75, then 0.5, then 0.25.
		float[] limits = { 0.35f, 0.55f, 0.75f };
		for (int i = 0; i < 3; i++)
		{
			Host.Slider(limits[i]);
			Run(2.5f);
			Assert.Contains("sound SnapBack" + (i + 1), EngineHost.Lines);
			Assert.Equal((3 - i) / 4f, Flame, 2);
			Assert.Equal(0f, Slider.value);
		}
		Assert.DoesNotContain("sound Music2Track", EngineHost.Lines);

		Host.Slider(1);
		Run(1.5f);
		Assert.Equal(0f, Flame, 2);
		Assert.Contains("particles Steam", EngineHost.Lines);
		Assert.Contains("sound Music2Track", EngineHost.Lines);
		Assert.Contains("animation Celebrate", EngineHost.Lines);
		Assert.False(CutsceneController.Instance.IsDone);

		Run(2);
		Assert.True(CutsceneController.Instance.IsDone);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void APushBelowTheCurrentAttemptsLimitDoesNotSnapBack()
	{
		Start("Cutscene", 3);
		Host.Slider(0.35f);
		Run(2.5f);

		Host.Slider(0.45f);
		Run(1);

		Assert.DoesNotContain("sound SnapBack2", EngineHost.Lines);
		Assert.Equal(0.45f, Slider.value);
		// The clip is expected at 0.9 s, twice the 0.45 slider value, with no second snap-back.
		Assert.Equal(0.9f, CutsceneController.Instance.GetComponent<Animation>()["Extinguish"].time, 2);
	}

	[Fact]
	public void WithTheCompleteClipSetTheClipPlaysToItsEndBeforeTheSliderRewinds()
	{
		EngineHost.StartLevel("Cutscene");
		// Set writes the controller's fields named by string before any frame runs; it returns a
		// value that accepts a second Set, so the calls chain.
		CutsceneController.Instance.Set("useCompleteInteractiveClip", true).Set("interactiveCompleteLimit", 0.6f);
		Run(3);
		AnimationState clip = CutsceneController.Instance.GetComponent<Animation>()["Extinguish"];

		Host.Slider(0.7f);
		Run(2.7f);
		Assert.True(clip.time > 1.8f);
		// The slider is expected to sit at 0.8, above the 0.7 pushed, while the clip runs past 1.8
		// s; both return to zero two seconds later.
		Assert.Equal(0.8f, Slider.value, 2);

		Run(2);
		Assert.Equal(0f, Slider.value);
		Assert.Equal(0f, clip.time);
	}
}
