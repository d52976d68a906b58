/*
 * Keeps a shadow under the target each frame at a fixed height, copying only the target's yaw.
 */
using UnityEngine;

public class DropShadowController : MonoBehaviour {

	public float height;
	public Transform target;

	void Update()
	{

		transform.position = new Vector3(target.position.x,height,target.position.z);
		transform.localRotation = Quaternion.Euler(0,target.rotation.eulerAngles.y,0);


	}
}
