using UnityEngine;

[RequireComponent(typeof(UIRoot))]
public class UIRootHelper : MonoBehaviour {

	/// <summary>
	/// Low-end devices keep the platform's default frame rate.
	/// </summary>
	void Awake(){

		// if running on low end device
		if (FFTools.IsLowEndDevice()) {
			// don't do anything
		} else {
			// high end device, go into 60 fps mode
			Application.targetFrameRate = 60;
		}
	}
}
