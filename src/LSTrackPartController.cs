using UnityEngine;

/// <summary>
/// Marks a track piece prefab for the manager. It holds no logic of its own.
/// </summary>
public class LSTrackPartController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
