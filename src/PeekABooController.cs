/*
 * Runs a peekaboo scene. After loading the Data and UI scenes when they are missing, it collects
 * the active child parts. Each part the player pulls open calls PlayerTriedPart. When one part
 * remains, the princess model is placed at that part's hiding spot. When none remain, the princess
 * appears, isDone is set two seconds later and the model is hidden half a second after that.
 */
using UnityEngine;
using System.Collections;

public class PeekABooController : BaseSceneController {

	/* singleton */

	private static PeekABooController instance;
	public static PeekABooController Instance { get { return instance; } }
	
	PeekABooPartController[] parts;
	public GameObject princessModel;
	public Vector3 offSet;

	public PeekABooPrincessController princess;

    int partsLeft;

	void Awake() {
		instance = this;
	}

	void Start() {
		StartCoroutine(CoInit());
	}
    void OnDestroy() {
        instance = null;   

    }
	void Update() {	
		if (parts == null) {
			return;
		}
		
		if (isDone) {
			return;
		}
	}
	
	void ShowPrincess() {
		StartCoroutine(CoShowPrincess());
	}

	IEnumerator CoShowPrincess() {

		PeekABooPartController lastPart = null;

		for (int i = 0; i < parts.Length; i++) {

			// Picks the last part not yet peeked, in array order, which is the only one left when
			// this is called at one remaining.
			if (!parts[i].IsPeeked) {
				lastPart = parts[i];
			}
		}


		princessModel.transform.parent = lastPart.hidingPos.transform;

		// A zero local position and identity rotation snap the model exactly onto the hiding spot.
		princessModel.transform.localPosition = Vector3.zero;
		princessModel.transform.localRotation = Quaternion.identity;
		
		yield return new WaitForSeconds(0.5f);

	}

    public void PlayerTriedPart() {
        partsLeft--;

		// With four parts, the third try leaves 1 and places the princess, and the fourth leaves 0
		// and makes her appear.
		if (partsLeft == 1) {
			ShowPrincess();
		}

        if (partsLeft < 1) {

           princess.Appear();

            StartCoroutine(SetSceneDone(2));

        }

    }

    IEnumerator SetSceneDone(float delay) {

		yield return new WaitForSeconds(delay);
        isDone = true;
		yield return new WaitForSeconds(0.5f);
         CleanUp();
    }

    void CleanUp() {

        princessModel.SetActive(false);

    }

	void Init() {

		parts = GetComponentsInChildren<PeekABooPartController>(false);
        // The countdown starts at the number of active parts.
        partsLeft = parts.Length;

	}
	
	IEnumerator CoInit() {
		
		// *** LOAD DATA
		if(DataManager.Instance == null) {
			yield return StartCoroutine(CoLoadScene("Data"));
		}
		
		// *** LOAD UI
		if(UIManager.Instance == null) {
			yield return StartCoroutine(CoLoadScene("UI"));
			UIScreenWipeController.Instance.Open();
		}
		
		Init();
	}
	
	IEnumerator CoLoadScene(string sceneName) {
		
		AsyncOperation async = Application.LoadLevelAdditiveAsync(sceneName);
		
		while(!async.isDone) {
			yield return null;	
		}
		
	}

}
