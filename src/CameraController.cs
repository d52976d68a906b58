/*
 * Keeps one scene-wide camera instance and moves it along a spline through the transforms in a
 * CameraActionData while it faces the look-at target. Awake keeps the first instance and destroys
 * the game object of any later one. OnDestroy clears the static only if it still refers to this
 * instance. Both StartCameraAction and Relase cancel tweens already running on the camera, and
 * Relase also unparents it.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	private static CameraController instance;
	public static CameraController Instance
	{
		get { return instance; }
	}

	private void Awake()
	{
		if (instance != null)
		{
            Destroy(gameObject);
			return;
		}

		instance = this;
	}

	private void OnDestroy()
	{
		if (Equals(instance))
		{
			instance = null;
		}
	}

	public void StartCameraAction(CameraActionData cameraActionData)
	{
        if (cameraActionData.TraverseTransforms.Length == 0 || 
			cameraActionData.LookAtTarget == null)
		{
			return;
		}

        // Cancels any tween already moving the camera, so the new path does not compete with it.
        Go.killAllTweensWithTarget(transform);

		Vector3[] points = new Vector3[0];
		// With only one transform, the camera's current position becomes the first spline point,
		// so the path always has at least two points.
		if (cameraActionData.TraverseTransforms.Length == 1)
		{
			points               = new Vector3[2];
			points[0]            = transform.position;
			points[1]            = cameraActionData.TraverseTransforms[0].position;
		}
		else
		{
			points = new Vector3[cameraActionData.TraverseTransforms.Length];
			for (int i = 0; i < cameraActionData.TraverseTransforms.Length; i++)
			{
				points[i] = cameraActionData.TraverseTransforms[i].position;
			}
		}

		GoSpline spline = new GoSpline(points, false);
		spline.buildPath();
		GoTweenConfig pathConfig = new GoTweenConfig();
		pathConfig.positionPath(spline, false, GoLookAtType.TargetTransform, cameraActionData.LookAtTarget);
		pathConfig.setEaseType(GoEaseType.SineInOut);
		Go.to(transform, cameraActionData.TraverseTime, pathConfig);
	}

	public void Relase()
	{
		Go.killAllTweensWithTarget(transform);
		transform.parent = null;
	}
}
