/*
 * Inspector data for a location, holding an ID and a scene name; GetSaveString returns an empty
 * array.
 */
using UnityEngine;

public class LocationData : MonoBehaviour {
	
	[SerializeField] string id;
	public string ID { get { return id; } }
	[SerializeField] string sceneName;
	public string SceneName { get { return sceneName; } }

	public void Init(SaveDataString saveDataString) {
	}
	
	public string[] GetSaveString() {
		
		return new string[0];
	}
	
}
