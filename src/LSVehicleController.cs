/*
 * Drives the player vehicle forward along z and between lanes. Init picks the middle lane and
 * starts motion. FixedUpdate accelerates, clamps the lane index and eases x toward that lane's
 * centre, while ChangeLane, driven by the arrow keys in Update, shifts the lane and plays a brief
 * tilt. Hitting an obstacle drops speed to zero, and a goal trigger notifies
 * LaneShifterController.
 */
using UnityEngine;

public class LSVehicleController : Singleton<LSVehicleController> {
	[SerializeField]
	private float maxSpeed;
	[SerializeField]
	private float acceleration;
	private float speed;
	private int laneIndex;
	private float lanePos;
	private GoTweenChain tweenDriveLeft;
	private GoTweenChain tweenDriveRight;
	[SerializeField]
	private Transform[] wheels;
	private bool isActive;
	private bool spinWheels;

    public void VisualLock(){
    }

    public void VisualUnlock(){
    }

	public void Init(){
		// floor(numLanes / 2) picks the centre lane: 1 of lanes 0 to 2 for three lanes, and 2 of
		// lanes 0 to 3 for four.
		laneIndex = Mathf.FloorToInt(LaneShifterController.Instance.NumLanes * 0.5f);
		isActive = true;
		spinWheels = true;
		Singleton<SoundEffectManager>.Instance.PlaySoundEffect(SoundEffectID.LSMotorLoop, false);
	}

	// Use this for initialization
	void Start () {
		CreateTweens();
	}

	public void ChangeLane(int laneChange){
		if(laneChange < 0){
			// laneIndex may leave its range here, and FixedUpdate clamps it before use. The
			// opposite tilt chain is paused so the two chains do not fight over rotation.
			laneIndex += laneChange;
			tweenDriveRight.pause();
			tweenDriveLeft.goToAndPlay(0);
			Singleton<SoundEffectManager>.Instance.PlaySoundEffect(SoundEffectID.LSTurnLeft, false);
		}
		if(laneChange > 0){
			laneIndex += laneChange;
			tweenDriveLeft.pause();
			tweenDriveRight.goToAndPlay(0);
			Singleton<SoundEffectManager>.Instance.PlaySoundEffect(SoundEffectID.LSTurnRight, false);
		}
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.LeftArrow)){
			ChangeLane(-1);
		}
		if(Input.GetKeyDown(KeyCode.RightArrow)){
			ChangeLane(1);
		}

		if(spinWheels){
			SpinWheels();
		}
	}

	private void SpinWheels(){
		foreach(Transform wheel in wheels){
			wheel.Rotate(new Vector3(-5, 0, 0));
		}
	}
	
	void FixedUpdate(){
		if(!isActive){
			return;
		}

		laneIndex = Mathf.Clamp(laneIndex, 0, LaneShifterController.Instance.NumLanes - 1);
		// Speed grows by acceleration on every physics step, not per second, up to maxSpeed.
		speed += acceleration;
		speed = Mathf.Clamp(speed, 0, maxSpeed);
		// lanePos closes 5 times deltaTime of the remaining gap to the lane centre each step, so
		// lane changes ease in rather than snap.
		lanePos = Mathf.Lerp(lanePos, -((LaneShifterController.Instance.NumLanes - 1) * 0.5f * LaneShifterController.Instance.LaneDist) + laneIndex * LaneShifterController.Instance.LaneDist, 5 * Time.deltaTime);
		Vector3 toPos = rigidbody.position + (Vector3.forward * (Time.deltaTime * speed));
		toPos.x = lanePos;
		rigidbody.MovePosition(toPos);
	}

	void OnTriggerEnter(Collider hit){
		if(hit.GetComponent<LSObstacleController>() != null){
			//hit obstacle, kill speed
			speed = 0;
		}

		if(isActive && hit.CompareTag("LS Goal")){
			Goal();
		}
	}

	private void CreateTweens(){
		for(int i = 0; i < 2; i++){
			// Index 0 builds the left chain (yaw to -20 degrees) and index 1 the right (20
			// degrees). Each chain turns in 0.2 seconds, then eases back to no rotation over 0.8
			// seconds.
			GoTween tween = new GoTween(transform, 0.2f, new GoTweenConfig().localRotation(Quaternion.Euler(Vector3.up * (i == 0 ? -20 : 20)), false));
			GoTween returnTween = new GoTween(transform, 0.8f, new GoTweenConfig().localRotation(Quaternion.identity, false).setEaseType(GoEaseType.ExpoOut));
			GoTweenChain chain = new GoTweenChain();
			chain.append(tween).append(returnTween);
			if(i == 0){
				tweenDriveLeft = chain;
			}else{
				tweenDriveRight = chain;
			}
		}
	}
	
	private void Goal(){
		LaneShifterController.Instance.ArrivedAtDestination();
		Singleton<SoundEffectManager>.Instance.StopSoundEffect(SoundEffectID.LSMotorLoop, true);
	}
}
