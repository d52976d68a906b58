/*
 * Waits one frame, stores firstRun as false in PlayerPrefs, then loads scene index 0.
 */
using UnityEngine;
using System.Collections;

public class DummySceneController : MonoBehaviour {

	void Start()
	{
		StartCoroutine (BackToLoadScene ());
	}

	IEnumerator BackToLoadScene()
	{
		yield return null;

		PlayerPrefs.SetString ("firstRun", "false");
		Application.LoadLevel (0);
	}
}
