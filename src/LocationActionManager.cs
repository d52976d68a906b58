/*
 * Runs the active child action steps one after another in game-object-name order, preloads and
 * activates each one, and exits the location after the last one completes.
 */
using UnityEngine;
using System.Collections;

public class LocationActionManager : MonoBehaviour {

	LocationActionData[] actions;
	int actionIndex;

	void Awake() {
		actions = GetComponentsInChildren<LocationActionData>(false);
		actions = FFTools.SortComponentsByGameObjectName<LocationActionData>(actions);

	}

	public void Init() {
		for (int i = 0; i < actions.Length; i++) {
			// Every action reports to the same handler, which uses actionIndex to tell which step
			// has finished.
			actions[i].OnActionComplete += OnActionComplete;
		}

		StartAction();
	}

	void StartAction() {
		StartCoroutine(CoStartAction());
	}


	void OnActionComplete() {

		// Each completion moves on to the next action; after the last one the location exits.
		actionIndex ++;
		if (actionIndex < actions.Length) {
			StartAction();	
		} else {
			LocationController.Instance.Exit();	
		}

	}

	IEnumerator CoStartAction() {

		// Activate runs only after that action's CoLoad has finished.
		yield return StartCoroutine(actions[actionIndex].CoLoad());
		actions[actionIndex].Activate();

	}

}
