/*
 * Opens the URL set in the inspector when the object receives OnClick.
 */
using UnityEngine;

public class OpenWebSite : MonoBehaviour {

	public string url;

	void OnClick() {
		Application.OpenURL(url);
	}

}
