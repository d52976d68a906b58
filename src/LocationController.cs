/*
 * Scene controller for a location. It loads the Data and UI scenes additively when their managers
 * are absent, opens the screen wipe after loading UI, and then starts the child action manager.
 * When the actions are done, the manager calls Exit, which stops the sounds and sets isDone.
 */
using UnityEngine;
using System.Collections;

public class LocationController : BaseSceneController {

	/* singleton */

	private static LocationController instance;
	public static LocationController Instance { get { return instance; } }

	/* private variables */

	LocationActionManager actionManager;

	void Awake() {
		instance = this;
		actionManager = GetComponentInChildren<LocationActionManager>();

		// A missing manager is only logged here, and CoInit still calls Init on it.
		if (actionManager == null) {
			Debug.LogError("Location: " + gameObject.name + " has no Action Manager.");
		}

	}
	
	void Start() {
		StartCoroutine(CoInit());
	}
	
	void OnDestroy() {
		
		// The instance is cleared only if it is still this object, so a newer instance is kept.
		if (this.Equals(instance)) {
			instance = null;
		} 
		
	}

	public void Exit() {

		SoundEffectManager.Instance.StopAllSoundEffects(true);

		isDone = true;

	}

	IEnumerator CoInit() {
		
		// *** LOAD DATA
		if (DataManager.Instance == null) {
			yield return StartCoroutine(CoLoadScene("Data"));
		}
		
		// *** LOAD UI
		if (UIManager.Instance == null) {
			yield return StartCoroutine(CoLoadScene("UI"));

			// The wipe opens only when this controller loaded the UI scene itself.
			UIScreenWipeController.Instance.Open();
		}

		actionManager.Init();

	}
	
	IEnumerator CoLoadScene(string sceneName) {
		
		AsyncOperation ao = Application.LoadLevelAdditiveAsync(sceneName);
		
		while (!ao.isDone) {
			yield return null;	
		}
	}

}
