/*
 * Activity driven by a UI slider. Activate initializes each sliding target, switches to the slider
 * panel and sets its start value. A per-frame coroutine then feeds the slider value to every
 * target and plays a random sound when the slider moves. EndActivity stops that loop, clears the
 * panel and raises OnActivityEnded.
 */
using UnityEngine;
using System.Collections;

public class LocationSlidingController : LocationActivityController {

	[SerializeField] float startValue;

	[SerializeField] LocationSlidingData[] slidingTargets;

	public bool shouldLerp = false;

	float old;

	public Transform hipBone;

	public bool playSound;
	public SoundEffectID[] soundsToPlay;

	float sliderDelta;
	float previousSliderValue;

	float timeSinceLast;
	float soundDelay =  1;

	public override event EventHandler OnActivityEnded;

    public override void Activate(){
		// It is started by name so the loop can be stopped by name; EndActivity stops it.
		StartCoroutine("CoUpdateTargets");
		// Resets the timer so that the first sound must wait a full soundDelay.
		timeSinceLast = 0;

		foreach(LocationSlidingData target in slidingTargets){
			target.Init();
		}

		UIManager.ChangePanel(UISlidingActivityPanelController.Instance);
		UISlidingActivityPanelController.Instance.Slider.value = startValue;
	}

	public void EndActivity(){
		StopCoroutine("CoUpdateTargets");
		UIManager.ChangePanel(null);
		OnActivityEnded();
	}

	public IEnumerator CoUpdateTargets() {
		while (true) {
			timeSinceLast += Time.deltaTime;
			// How far the slider moved since the previous frame.
			sliderDelta = Mathf.Abs(UISlidingActivityPanelController.Instance.Slider.value - previousSliderValue);

			for (int i = 0; i < slidingTargets.Length; i++) {
				slidingTargets[i].Update(UISlidingActivityPanelController.Instance.Slider.value);

			}


			// A sound needs playSound, a change of more than 0.01 this frame and more than
			// soundDelay (1 s) since the last sound.
			if (playSound && sliderDelta > 0.01f && timeSinceLast > soundDelay) {
				SoundEffectManager.Instance.PlaySoundEffect(soundsToPlay[Random.Range(0, soundsToPlay.Length)]);

				timeSinceLast = 0;
			}
			// Stored after the targets are updated so that next frame's delta is measured from it.
			previousSliderValue = UISlidingActivityPanelController.Instance.Slider.value;

			yield return null;

		}
	}
}
