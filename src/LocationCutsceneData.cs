/*
 * Cutscene step that plays every animation and starts an optional camera action. It completes
 * after timeToNextAction seconds, or, when that is zero or less, once no animation is playing.
 */
using UnityEngine;

public class LocationCutsceneData : LocationActionData {

	[SerializeField] CameraActionData cameraAction;
	[SerializeField] LocationAnimationData[] animations;
	[SerializeField] AudioClip audioClip;

	bool isCompleted;

	public override event EventHandler OnActionComplete;

	public override void Activate() {

		for (int i = 0; i < animations.Length; i++) {
			animations[i].Play();
			// Each animation's completion calls the same check, which rechecks all of them.
			animations[i].OnAnimationComplete += OnAnimationComplete;

		}

		if (cameraAction != null) {
			CameraController.Instance.StartCameraAction(cameraAction);

		}

		if (timeToNextAction > 0) {
			Invoke("CompleteAction", timeToNextAction);
		}
	}

	void OnAnimationComplete() {

		for (int i = 0; i < animations.Length; i++) {
			if(animations[i].IsPlaying) {
				return;
			}
		}

		// When a timed completion is set, animation completion never triggers it.
		if (timeToNextAction <= 0) {
			CompleteAction();
		}


	}

	void CompleteAction() {
		// Only the first call raises the event; any later call returns.
		if (isCompleted) {
			return;
		}

		isCompleted = true;
		OnActionComplete();

	}

}
