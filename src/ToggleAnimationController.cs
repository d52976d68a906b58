/*
 * Each click plays the clip forward from its start or backward from its end, alternating between
 * the two, and the first click awards coins.
 */
using UnityEngine;

public class ToggleAnimationController : MonoBehaviour {

	bool isPeeked; 
	private bool isForward = true;

	void OnClick() {

		// A speed of -1 starting at the clip's length plays it backward.
		animation[animation.clip.name].speed = isForward ? 1: -1;
		animation[animation.clip.name].time = isForward ? 0 : animation[animation.clip.name].length ;

		// open || close next
		// forward || backward

		if (!animation.isPlaying) {
			animation.Play();	
		}
		
		isForward = !isForward;

		if (!isPeeked) {
			FlyingCoinManager.Instance.Collect(Random.Range(2, 7), transform, CameraInputController.Instance.camera, true);
			isPeeked = true;
		}

	}

}
