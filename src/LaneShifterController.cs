/*
 * Sets up a lane-driving scene and can drive a chase vehicle ahead of the player's vehicle. Start
 * runs CoInit, which loads the Data and UI scenes additively when their managers are missing,
 * waits 0.3 s and then calls Init. Init spawns the selected vehicle, or the first vehicle when
 * none is selected, initializes vehicle, camera and UI, and reads the track path and length.
 * Update does nothing until Init has run; after that it tracks the player's z movement and steers
 * the chase vehicle through the path points. ArrivedAtDestination hides the UI, marks the scene
 * done and hides the chase vehicle after 0.7 s.
 */
using UnityEngine;
using System.Collections;

public class LaneShifterController : BaseSceneController {

	/* singleton */

	private static LaneShifterController instance;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy.
	/// </summary>
	public static LaneShifterController Instance { get { return instance; } }

	[SerializeField] int numLanes;
	public int NumLanes { get { return numLanes; } }
	[SerializeField] float laneDist;
	public float LaneDist { get { return laneDist; } }

	[SerializeField] GameObject vehicleToChasePrefab;
	public bool enableChase = false;
	GameObject vehicleToChase;

    [SerializeField]
    float catchUp = 35; 

    [SerializeField]
    float catchFactor = .5f;

    LSChaseObjectController chaseController;
	
	bool isInited;

    [SerializeField]
    bool willCatch;

	// TRACK
	float trackLength;
	[SerializeField] float remainingLength;
	float previousPos, currentPos, delta;

	[SerializeField] int chaseIndex;
	Vector3 chasePoint;


    /* engine methods */

    void Awake() {
        instance = this;
    }

    void OnDestroy() {
        instance = null;

    }
    void Start() {

        StartCoroutine(CoInit());

        // The chase vehicle is created only when enableChase is set, and it is parented under this
        // object.
        if (vehicleToChase == null && enableChase) {
            vehicleToChase = (GameObject)Instantiate(vehicleToChasePrefab);
            vehicleToChase.transform.parent = transform;
        }
    }

	void Update() {
		
		if (!isInited) {
			return;
		}

        // delta is how far the player moved in local z since the previous frame.
        previousPos = currentPos;
        currentPos = LSVehicleController.Instance.transform.localPosition.z;
        delta = currentPos - previousPos;

		if (isInited && vehicleToChase != null) {

			remainingLength -= delta;

			Vector3 targetPosition = Vector3.zero;
			float targetZ = 0;

			if (willCatch) {
                catchUp -= catchFactor * Time.deltaTime;

                targetZ = (LSVehicleController.Instance.transform.localPosition.z) + catchUp;
            } else {
                // Without willCatch the target stays 70 units ahead of the player in world z,
                // while the willCatch branch uses local z.
                targetZ = LSVehicleController.Instance.transform.position.z + 70;
            }
			
			targetPosition = vehicleToChase.transform.position;

            targetPosition.z = targetZ;

			// x follows the current path point, not the player.
			targetPosition.x = chasePoint.x;


            // Once the chaser passes the current path point in z, it targets the next one,
            // advancing at most one point per frame.
            if (vehicleToChase.transform.position.z > chasePoint.z) {

                UpdateChaseXPosition();

            }

            // Each frame the chaser covers a fraction of the remaining distance, about 4/60, or
            // 6.7%, at 60 fps.
            vehicleToChase.transform.position = Vector3.Lerp(vehicleToChase.transform.position, targetPosition, Time.deltaTime * 4);

			vehicleToChase.transform.LookAt(targetPosition, Vector3.up);
		}
	}

	public void ArrivedAtDestination(){

		LSUIPanelController.Instance.HideUI();
		SoundEffectManager.Instance.StopAllSoundEffects(true);

		// EXIT
		
		isDone = true;

        // DELAYED CALL
        Invoke("CleanUp", 0.7f);

	}

    void CleanUp() {
        if (vehicleToChase != null) {
            vehicleToChase.SetActive(false);
        }
    }

	public void UpdateChaseXPosition(){

		chaseIndex ++;
		// Past the end of the path, chasePoint keeps the last point.
		if (chaseIndex < LSTrackPartManager.Instance.path.Length) {
			chasePoint = LSTrackPartManager.Instance.path[chaseIndex];
		}

	}

	void Init() {
		
		LSVehicleController vehicle;

		if(LSVehicleDataManager.Instance.GetSelectedVehicle() == null){
			vehicle = (LSVehicleController)Instantiate(LSVehicleDataManager.Instance.Vehicles[0].LSVehiclePrefab, Vector3.zero, Quaternion.identity);
		}else{
			vehicle = (LSVehicleController)Instantiate(LSVehicleDataManager.Instance.GetSelectedVehicle().LSVehiclePrefab, Vector3.zero, Quaternion.identity);
		}

		vehicle.transform.parent = transform;

		LSVehicleController.Instance.Init();
		LSCameraController.Instance.Init();
		LSUIPanelController.Instance.ShowUI();


		// The first chase point is the one at the chaseIndex set in the inspector.
		chasePoint = LSTrackPartManager.Instance.path[chaseIndex];

		// track
		trackLength = LSTrackPartManager.Instance.TrackLength;
        // Starts at the player's z plus the absolute track length plus 99, so at z 0 with a track
        // length of -500 it is 599.
        remainingLength = LSVehicleController.Instance.transform.position.z + Mathf.Abs(trackLength) + 99;

		// Update stays idle until this is set.
		isInited = true;
	}
	
	IEnumerator CoInit() {
		
		// *** LOAD DATA
		if(DataManager.Instance == null) {
			yield return StartCoroutine(CoLoadScene("Data"));
		}
		
		// *** LOAD UI
		if(UIManager.Instance == null) {
			yield return StartCoroutine(CoLoadScene("UI"));
			UIScreenWipeController.Instance.Open();
		}


        yield return new WaitForSeconds(0.3f);

		Init();
	}
	
	IEnumerator CoLoadScene(string sceneName) {
		
		AsyncOperation ao = Application.LoadLevelAdditiveAsync(sceneName);
		
		// Polls the additive load one frame at a time until it finishes.
		while (!ao.isDone) {
			yield return null;	
		}
	}
}
