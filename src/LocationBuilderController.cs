/*
 * Activity that loads the Build scene additively, deactivates the location while it runs, and
 * reactivates the location and ends the activity when the build scene raises OnExit.
 */
using UnityEngine;
using System.Collections;

public class LocationBuilderController : LocationActivityController {

	public override event EventHandler OnActivityEnded;

	public override void Activate() {
		StartCoroutine(CoInit());
	}

	IEnumerator CoInit() {

		AsyncOperation async = Application.LoadLevelAdditiveAsync("Build");
		while (!async.isDone) {
			yield return null;
		}
		
		LocationController.Instance.gameObject.SetActive(false);
		// BuildSceneController.Instance is read only after the load has finished.
		BuildSceneController.Instance.OnExit += OnBuildSceneExit;

	}

	void OnBuildSceneExit(){

		// The location is reactivated before the handler is removed and the activity's end is
		// reported.
		LocationController.Instance.gameObject.SetActive(true);
		BuildSceneController.Instance.OnExit -= OnBuildSceneExit;
		OnActivityEnded();
	}

}
