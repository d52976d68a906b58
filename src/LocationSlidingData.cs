/*
 * Maps a slider value t onto one target. It lerps the local position between two points, turns the
 * rigidbody toward an interpolated rotation, and scrubs an animation to the matching time.
 */
using System;
using UnityEngine;

[Serializable]
public class LocationSlidingData {
	
	[SerializeField] string name;

	[SerializeField] Transform target;

	// position
	[SerializeField] Vector3[] positions;
	[SerializeField] Vector3[] rotations;
	
	[SerializeField] Animation animation;

	[SerializeField] float speed = 1;

	public void Init(){
		if (animation != null) {
			
			animation.Play();
			// A speed of 0 freezes the clip so that Update can set its time directly.
			animation[animation.clip.name].speed = 0;

		}
	}

	public void Update(float t) {

		// Exactly two entries are needed; any other count skips that part.
		if(positions.Length == 2) {
			target.localPosition = Vector3.Lerp(positions[0], positions[1], t);
		}

		if (rotations.Length == 2) {

			Quaternion delta = Quaternion.FromToRotation(Vector3.forward, target.forward);
	        Quaternion newRot = delta * Quaternion.Lerp(Quaternion.Euler(rotations[0]), Quaternion.Euler(rotations[1]), t);
			// RotateTowards limits the turn to speed degrees per second.
			target.rigidbody.MoveRotation(Quaternion.RotateTowards(target.rotation, newRot, speed * Time.deltaTime));

		}

		if (animation != null) {
			AnimationState state = animation[animation.clip.name];
			// Time moves speed/2 of the way to length*t on each call, so with a speed of 1 it goes
			// from 0 toward 2 and reaches 1.
			state.time =  Mathf.Lerp(state.time, state.length * t, speed / 2);
		}

	}

}
