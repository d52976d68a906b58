/*
 * Flies the helicopter from one fire group to the next in three chained coroutines: turn toward
 * the new hover point while drifting forward, move there while the camera glides to the group's
 * camera pivot, then swing round to face the fires. DoAnimate runs them in order and ends only
 * when the last turn and its animation are over, leaving the helicopter exactly at the new group's
 * start position and rotation. It relies on the helicopter already holding the new FireController,
 * so that GetStartPosition and GetStartRotation describe the destination.
 */
using UnityEngine;
using System.Collections;

public class HelicopterAnimationMove : MonoBehaviour
{
	[SerializeField] private HelicopterController helicopter;
	
	[SerializeField, Header("General")] private float velocity = 40f;
	[SerializeField] private float maximumMultiplier = 0.75f;
	
	[SerializeField, Header("Last Turn Rotation")] private AnimationCurve lastTurnCurve = new AnimationCurve ();
	[SerializeField] private AnimationCurve lastTurnMovementCurve = new AnimationCurve ();
	
	public IEnumerator DoAnimate (Vector3 from, FireController fc, float sliderPosition)
	{
		yield return StartCoroutine (DoTurnTowardDestination (from, sliderPosition));
		
		yield return StartCoroutine (DoMoveTowardDestination (fc));

		yield return StartCoroutine (DoTurnTowardFire (fc));
	}
	
	private IEnumerator DoTurnTowardDestination (Vector3 from, float sliderPosition)
	{
		Quaternion startHelicopterRotation = helicopter.transform.rotation;
		Quaternion turnHelicopterRotation = Quaternion.LookRotation (helicopter.GetStartPosition () - from, Vector3.up);
		
		float time = 0;
		float currentMul = 0;

		// Slider values below 0.6 pick the Turn0 clip; higher values pick the flipped one.
		helicopter.animation.Play (sliderPosition < 0.6f ? "Turn0" : "Turn0Flipped");
		while (time < 1)
		{
			// Speed ramps up by one per second to maximumMultiplier; with 0.75, the turn covers
			// about 0.28 during the ramp and the rest at 0.75 per second, about 1.7 seconds in
			// total.
			currentMul = Mathf.Clamp (currentMul + Time.deltaTime, 0f, maximumMultiplier);

			time = Mathf.Clamp01 (time + Time.deltaTime * (currentMul));

			float st = Mathf.SmoothStep (0, 1f, time);
			
			helicopter.transform.rotation = Quaternion.Slerp (startHelicopterRotation, turnHelicopterRotation, st);
			Vector3 c = helicopter.transform.position;
			
			Vector3 forward = helicopter.transform.forward;
			forward.y = 0f;
			
			// The drift ignores height and keeps only 30% of the world Z component; its speed is
			// currentMul * velocity, up to 30 units per second with the defaults.
			forward.z *= 0.3f;
			
			c += forward * Time.deltaTime * currentMul * velocity;

			helicopter.transform.position = c;
			
			yield return null;
		}
	}
	
	private IEnumerator DoMoveTowardDestination (FireController fc)
	{
		Vector3 cameraStartPosition = Camera.main.transform.position;
		Vector3 cameraEndPosition = fc.CameraPivot.position;

		Quaternion cameraStartRotation = Camera.main.transform.rotation;
		Quaternion cameraEndRotation = fc.CameraPivot.rotation;
		
		Vector3 endHelicopterPosition = helicopter.GetStartPosition ();

		float time = 0;
		
		float duration = (cameraStartPosition - cameraEndPosition).magnitude;
		// Speed scales inversely with the camera's travel distance: with the defaults, mul = 30 /
		// distance, so a 60-unit camera move takes two seconds.
		float mul = 1f / duration * maximumMultiplier * velocity;
		Vector3 from = helicopter.transform.position;
		
		while (time < 1)
		{
			time += Time.deltaTime * mul;
			
			float st = Mathf.SmoothStep (0, 1f, time);
			
			helicopter.transform.position = Vector3.Lerp (from, endHelicopterPosition, time);
			// Adds a vertical bob of 0.3 units that completes four cycles over the flight.
			helicopter.transform.position += new Vector3 (0, Mathf.Sin (time * Mathf.PI * 8) * 0.3f, 0);

			Camera.main.transform.position = Vector3.Lerp (cameraStartPosition, cameraEndPosition, st);
			Camera.main.transform.rotation = Quaternion.Slerp (cameraStartRotation, cameraEndRotation, st);
			
			yield return null;
		}
	}
	
	private IEnumerator DoTurnTowardFire (FireController fc)
	{
		Quaternion cameraStartRotation = Camera.main.transform.rotation;
		Quaternion cameraEndRotation = fc.CameraPivot.rotation;

		Vector3 helicopterStartPosition = helicopter.transform.position;
		Quaternion helicopterStartRotation = helicopter.transform.rotation;
		Quaternion helicopterEndRotation = helicopter.GetStartRotation ();

		animation.Play ("Turn1");
		Vector3 forward = helicopter.transform.forward;
		forward.y = 0;

		float time = 0;
		while (time < 1)
		{
			time = Mathf.Clamp01 (time + Time.deltaTime * 0.75f);
			float st = Mathf.SmoothStep (0, 1, time);

			helicopter.transform.rotation = Quaternion.Slerp (helicopterStartRotation, helicopterEndRotation, lastTurnCurve.Evaluate (time));
			
			
			// The movement curve drives a forward push along the flattened heading; with the
			// defaults its value is multiplied by 6 units.
			float s = lastTurnMovementCurve.Evaluate (time);
			s *= velocity * maximumMultiplier * 0.2f;
			
			helicopter.transform.position = helicopterStartPosition + forward * s;


			Camera.main.transform.rotation = Quaternion.Slerp (cameraStartRotation, cameraEndRotation, st);
			
			yield return null;
		}
		
		// Waits for this object's animation to end, then snaps the helicopter to the exact start
		// pose so any curve drift is removed.
		while (animation.isPlaying)
		{
			yield return null;
		}
		
		helicopter.transform.position = helicopter.GetStartPosition ();
		helicopter.transform.rotation = helicopterEndRotation;
	}
}
