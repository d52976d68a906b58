/*
 * Serializable settings for one camera move: the points to pass through, how long the move takes,
 * and what the camera faces meanwhile.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraActionData
{
	[SerializeField]
	private Transform[] traverseTransforms;

	[SerializeField]
	private float traverseTime;

	[SerializeField]
	private Transform lookAtTarget;

	public Transform[] TraverseTransforms
	{
		get { return traverseTransforms; }
	}

	public float TraverseTime
	{
		get { return traverseTime; }
	}

	public Transform LookAtTarget
	{
		get { return lookAtTarget; }
	}
}
