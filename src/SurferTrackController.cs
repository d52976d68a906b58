/*
 * Lays out the whole coin track once, in Awake. Coins are placed as children in runs along one
 * lane, each a fixed step further in z, and an animation trigger is inserted after every
 * maximumCoinGroupsCount coins. Finally the end object is moved just past the last coin, and lanes
 * are turned into positions through the SurferController.
 */
using UnityEngine;

public class SurferTrackController : MonoBehaviour {
	[SerializeField]
	private SurferController controller;
	
	[SerializeField]
	private GameObject coinPrefab;
	
	[SerializeField]
	private GameObject animationTriggerPrefab;
	
	[SerializeField]
	private GameObject endObj;
	
	[SerializeField]
	private int numberOfCoins = 18;
	
	[SerializeField]
	private float _speed = 1f;
	
	[SerializeField]
	private float startDelayDistance = 5f;
	
	[SerializeField]
	private float height = 1f;
	
	[SerializeField]
	private int numberOfLanes = 3;
	
	[SerializeField]
	private float distanceBetweenCoins = 10f;
	
	[SerializeField]
	private int minimumNumberOfCoinsPerRow = 1;
	
	[SerializeField]
	private int maximumNumberOfCoinsPerRow = 10;
	
	[SerializeField]
	private float distanceBetweenCoinGroups = 10f;
	
	[SerializeField]
	private int maximumCoinGroupsCount = 10;
	
	public float Speed { get { return _speed; } }
	
	void Awake() {
		CreateCoins();
	}
	
	void CreateCoins() {
		var distance = 30 + startDelayDistance;
		
		int lane = 1;
		// Unity's integer Random.Range excludes its maximum, so with the defaults 1 and 10 a run
		// holds 1 to 9 coins.
		int coinsLeft = Random.Range(minimumNumberOfCoinsPerRow, maximumNumberOfCoinsPerRow);
		int coinsSinceTrigger = 0;
		for (int i = 0; i < numberOfCoins; i++) {
			if (coinsLeft <= 0) {
				// From an edge lane the next run jumps to an inner lane; with 3 lanes,
				// Random.Range(1, 2) always gives lane 1. From an inner lane the run steps one
				// lane left or right.
				if (lane == 0 || lane == numberOfLanes - 1) {
					lane = Random.Range(1, numberOfLanes - 1);
				}
				else {
					var dir = Random.value < 0.5f ? -1 : 1;
					lane = Mathf.Clamp(lane + dir, 0, numberOfLanes - 1);
				}
				coinsLeft = Random.Range(minimumNumberOfCoinsPerRow, maximumNumberOfCoinsPerRow);
			}
			
			// With the defaults, the trigger comes before the 11th coin, in lane 1 at the z of the
			// previous coin, and adds a 10 unit gap.
			if (coinsSinceTrigger == maximumCoinGroupsCount) {
				var triggerObj = (GameObject) Instantiate(animationTriggerPrefab);
				triggerObj.transform.parent = transform;
				triggerObj.transform.position = GetCoinPosition(1, distance);
				triggerObj.SetActive(true);
				triggerObj.GetComponent<SurferAnimationTrigger>().Set(this);
				
				coinsSinceTrigger = 0;
				distance += distanceBetweenCoinGroups;
			}
			
			distance += distanceBetweenCoins;
			
			var obj = (GameObject) Instantiate(coinPrefab);
			obj.transform.parent = transform;
			obj.transform.position = GetCoinPosition(lane, distance);
			obj.SetActive(true);
			
			obj.GetComponent<SurferCoinController>().Set(this);
			
			coinsLeft--;
			coinsSinceTrigger++;
		}
		
		// Move the end
		var endPos = endObj.transform.position;
		// With the defaults, 35 plus 18 coins at 10 each plus one 10 unit trigger gap puts the
		// last coin at 225 and the end at 230.
		endPos.z = distance + 5f;
		endObj.transform.position = endPos;
	}
	
	private Vector3 GetCoinPosition(int lane, float distance) {
		// With 3 lanes, lane 1 gives sin(pi/6) * 1.25 = 0.625, lane 2 about 1.08, and lane 0 gives
		// 0.
		float relativeLane = 1f * lane / numberOfLanes;
		relativeLane = Mathf.Sin(Mathf.PI * 0.5f * relativeLane) * 1.25f;
		return controller.GetPosition(relativeLane)
			+ new Vector3(0f, height, distance);
	}
}
