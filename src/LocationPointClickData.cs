/*
 * Point-and-click step with a list of click controllers; its Activate override replaces the base
 * one and starts no activity controller.
 */
using UnityEngine;

public class LocationPointClickData : LocationActivityData {

	[SerializeField] LocationPointClickController[] controllers;

	public override void Activate() {
	}

}
