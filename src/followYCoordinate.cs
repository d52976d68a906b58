/*
 * Each frame, moves this object to the target's position plus a fixed offset.
 */
using UnityEngine;

public class followYCoordinate : MonoBehaviour 
{
	public Transform target;
	public float yOffset;
	public Vector3 offset;

	void Update () 
	{
		transform.position = target.position + offset ;
	}
}
