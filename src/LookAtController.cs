/*
 * Turns this object toward a target in LateUpdate, after ordinary Update movement has run. On
 * Start it sets an attached camera's field of view according to FFTools.isIpad. With no target
 * assigned, the main camera is used.
 */
using UnityEngine;

public class LookAtController : MonoBehaviour
{
	[SerializeField]
	[Header("Look At")]
	private bool useLookAt                 = true;

	[SerializeField]
	private Transform lookAtTransform;
	public float smoothness;

	[SerializeField]
	[Header("Field of View")]
	private float iPadFOV                  = 24;
	[SerializeField]
	private float noniPadFOV               = 19.2f;
	public  bool autoAdjustFOV  = true;

	private void Start()
	{
		if (lookAtTransform == null)
		{
			lookAtTransform = Camera.main.transform;
		}

		Camera camera = GetComponent<Camera>();
		if ( !autoAdjustFOV || camera == null )
		{
			return;
		}

		if ( FFTools.isIpad() )
		{
			camera.fieldOfView = iPadFOV;
		}
		else
		{
			camera.fieldOfView = noniPadFOV;
		}
	}

	private void LateUpdate()
	{
		if ( !useLookAt )
		{
			return;
		}

		// Above 0.01, smoothness acts as a lerp rate per second: at 5 and 60 fps each frame closes
		// about 8% of the remaining turn. Otherwise the object snaps to face the target.
		if (smoothness > 0.01f )
		{
			Vector3 lookDir = (lookAtTransform.position - transform.position).normalized;
			Quaternion lookAt = Quaternion.LookRotation(lookDir, Vector3.up);
			transform.rotation = Quaternion.Lerp(transform.rotation, lookAt, 
			                                     Time.deltaTime * smoothness);
		}
		else
		{
			transform.LookAt(lookAtTransform);
		}
	}
}
