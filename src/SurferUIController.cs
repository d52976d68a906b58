/*
 * Slides a slider onto the screen on Show and off it on Hide, and while it is shown feeds its
 * value to the SurferController every frame.
 */
using UnityEngine;

public class SurferUIController : MonoBehaviour {
	[SerializeField]
	private SurferController controller;
	
	[SerializeField]
	private UISlider slider;
	
	private bool isHidden = true;
	
	private Vector3 outPosition = Vector3.zero;
	private Vector3 inPosition = Vector3.zero;
	
	void Start() {
		inPosition = slider.transform.position;
		// The off position is the resting position moved 0.5 units left in world space.
		outPosition = new Vector3(inPosition.x - 0.5f, inPosition.y, inPosition.z);
		slider.transform.position = outPosition;
	}
	
	void Update() {
		if (!isHidden) {
			if (controller != null) {
				controller.UpdatePosition(slider.value);
			}
		}
	}
	
	public void Show() {
		// Killing running tweens first lets Show and Hide interrupt each other.
		Go.killAllTweensWithTarget(slider.transform);
		Go.to(slider.transform, 0.5f, new GoTweenConfig()
			.setEaseType(GoEaseType.ExpoIn)
			.position(inPosition)
		);
		isHidden = false;
	}
	
	public void Hide() {
		Go.killAllTweensWithTarget(slider.transform);
		Go.to(slider.transform, 0.5f, new GoTweenConfig()
			.setEaseType(GoEaseType.ExpoOut)
			.position(outPosition)
		);
		isHidden = true;
	}
}
