/*
 * Moves this object to the world point (0, 0, 35) when it starts.
 */
using UnityEngine;
using System.Collections;

public class LSChaseObjectController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		transform.position = Vector3.zero + new Vector3(0, 0, 35.0f);
	}
	
	public void Emit(){

	}

	IEnumerator CoEmit(){
		yield return new WaitForSeconds(0.2f);

	}
}
