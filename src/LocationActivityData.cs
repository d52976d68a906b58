/*
 * Action step that activates a linked activity controller and, once that activity ends, waits
 * timeToNextAction seconds before reporting completion.
 */
using UnityEngine;

public class LocationActivityData : LocationActionData {

	[SerializeField] LocationActivityController activityController;

	public override event EventHandler OnActionComplete;

	public override void Activate() {
		activityController.OnActivityEnded += OnActivityEnded;
		activityController.Activate();

	}

	void OnActivityEnded(){
		// Activate subscribes again each time, so removing the handler here keeps a repeated
		// activation from getting two end calls.
		activityController.OnActivityEnded -= OnActivityEnded;
		Invoke("CompleteActivity", timeToNextAction);	
	}

	void CompleteActivity() {
		OnActionComplete();
	}

}
