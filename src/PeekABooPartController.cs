/*
 * Drag-to-reveal part. While dragged, it follows the touch at the depth of its rest position, with
 * any pull past 3.5 units damped and never going below rest height. The first time the pull passes
 * 3.5 units, it awards coins, marks itself peeked and notifies the scene controller. On release it
 * bounces back along a spline that arcs 8 units above rest, and until it is peeked it shakes at
 * random intervals of 3 to 9 seconds.
 */
using UnityEngine;

public class PeekABooPartController : MonoBehaviour {

	[SerializeField] Vector3 offset;
	Vector3 defaultLocalPosition;

	public Transform hidingPos;

	bool isPeeked;
	public bool IsPeeked { get { return isPeeked;} }


	void OnDrag() {
		Vector3 dragPosScreen = CameraInputController.Instance.CurrentInputTouchPosition;

		// The rest position is converted to world space through the parent, so it follows any
		// movement of the parent.
		Vector3 defaultPos = transform.parent.localToWorldMatrix.MultiplyPoint(defaultLocalPosition);
		
		// Using the camera-to-rest distance as depth makes ScreenToWorldPoint land at that
		// distance.
		dragPosScreen.z = (defaultPos - CameraInputController.Instance.transform.position).magnitude;
		
		Vector3 dragPos  = CameraInputController.Instance.camera.ScreenToWorldPoint(dragPosScreen);
		
		Vector3 dragOffset = dragPos - defaultPos;

		float mag = dragOffset.magnitude;

		// Beyond 3.5 units the pull is damped. At a magnitude of 5.5 the offset becomes 3.5 + 2 *
		// 0.15 = 3.8.
		if (mag > 3.5f) {
			dragOffset = dragOffset.normalized * (3.5f + (mag - 3.5f) * .15f);

			if (!isPeeked) {
				FlyingCoinManager.Instance.Collect(Random.Range(2, 7), defaultPos, CameraInputController.Instance.camera, true);
				
				isPeeked = true;

				PeekABooController.Instance.PlayerTriedPart();

            }
		}

        // Only downward pull is clamped; the part never drops below its rest height.
        dragOffset.y = Mathf.Max(dragOffset.y, 0);
		transform.position = defaultPos + dragOffset + offset;

	}
	
	void OnPress(bool press) {
		if (press) {
			// cancel
			Go.killAllTweensWithTarget(transform);
		} else {
			
			Vector3 endPos = transform.parent.localToWorldMatrix.MultiplyPoint(defaultLocalPosition);
			
			GoSpline moveSpline = new GoSpline(new Vector3[] {
				transform.position, 
				endPos + Vector3.up * 8, 
				endPos
			});
			moveSpline.buildPath();
			
			Go.to(transform, 0.8f, new GoTweenConfig().positionPath(moveSpline).setEaseType(GoEaseType.BounceOut));
		}
	}

	void Nudge() {
		if (!isPeeked) {
			Go.to(transform, 0.5f, new GoTweenConfig().shake(new Vector3(0.2f, 0.2f, 0.2f)));
	        
			// Reschedules itself until the part has been peeked.
			Invoke("Nudge", Random.Range(3f, 9f));
		}
	}
	
	void Start() {
		Invoke("Nudge", Random.Range(3f, 9f));
	}

	void Awake() {
		// Captured in Awake, before any drag can move the part.
		defaultLocalPosition = transform.localPosition;
	}
}
