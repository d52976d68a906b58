/*
 * Once Init has been called, moves the camera's rigidbody after the vehicle every physics step,
 * and also offers a short position shake of the driving camera.
 */
using UnityEngine;

public class LSCameraController: Singleton<LSCameraController> {
	[SerializeField]
	private Vector3 offset;
	[SerializeField]
	private Camera drivingCamera;
	private bool isActive;
	private float followSpeed;
	private Vector3 lookAtOffset = new Vector3(0, 0, 9);

	public Camera DrivingCamera{
		get{return drivingCamera;}
	}
	
	public void Init(){
		isActive = true;
	}

	public void ShakeCam(float magnitude){
		Go.to(drivingCamera.transform, 0.5f, new GoTweenConfig().shake(new Vector3(magnitude, magnitude, magnitude), GoShakeType.Position, -1, true));			
	}
	
	void FixedUpdate(){
		if(!isActive){
			return;
		}

		Vector3 toPosition = Singleton<LSVehicleController>.Instance.transform.position + offset;
		// Halving x makes the camera travel only half as far sideways as the vehicle when it
		// changes lane.
		toPosition.x *= 0.5f;
		rigidbody.MovePosition(Vector3.Lerp(rigidbody.position, toPosition, Time.deltaTime * followSpeed));

		Vector3 lookAtPos = Singleton<LSVehicleController>.Instance.transform.position + lookAtOffset;
		// Using the camera's own x keeps it looking straight down the track rather than turning
		// toward the vehicle's lane.
		lookAtPos.x = transform.position.x + lookAtOffset.x;
		rigidbody.MoveRotation(Quaternion.Lerp(rigidbody.rotation, Quaternion.LookRotation(lookAtPos - transform.position, Vector3.up), Time.deltaTime * followSpeed * 0.8f));

		// followSpeed starts at 0 and grows by 1 per second up to 5, so the follow tightens over
		// the first five seconds.
		followSpeed += 1.0f  * Time.deltaTime;
		followSpeed = Mathf.Clamp(followSpeed, 0, 5.0f);
	}
}
