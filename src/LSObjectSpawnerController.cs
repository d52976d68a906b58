/*
 * Generates a random driving path down the track, then lays out coin rows along it and obstacles
 * beside it. CreatePath must run first, because both later steps read the path it builds, and it
 * also hands the path to LSTrackPartManager. The path length comes from that manager's
 * TrackLength, and the lane layout comes from LaneShifterController.
 */
using UnityEngine;

public class LSObjectSpawnerController : MonoBehaviour {
	[SerializeField]
	private GameObject coinPrefab;
	[SerializeField]
	private GameObject[] obstaclePrefab;
	[SerializeField]
	private int numCoins;
	[SerializeField]
	private float coinDist;
	private Vector2 minMaxCoinPerRow = new Vector2(5, 8);
	private Vector3 minMaxDistBtwRows = new Vector3(10, 40);
	private Vector3[] path;

	// Use this for initialization
	void Start () {
		Init();
	}
	
	public void Init(){
		CreatePath();
		CreateCoins();
		CreateObstacles();
	}

	private void CreatePath(){
		int numLanes = LaneShifterController.Instance.NumLanes;
		float laneDist = LaneShifterController.Instance.LaneDist;
		path = new Vector3[(int)Singleton<LSTrackPartManager>.Instance.TrackLength];
		int currentCoinTarget = 0;
		int laneIndex = 0;
		float xPos = 0;
		for(int i = 0; i < path.Length; i++){
			// The path holds one point per unit of z at height 1. Every floor(random 5 to 8 times
			// coinDist) points it switches to a random lane. Lanes are centred on x = 0, so 3
			// lanes 2 apart sit at -2, 0 and 2.
			if(currentCoinTarget <= i){
				//find the y
				currentCoinTarget = i + Mathf.FloorToInt(Random.Range(minMaxCoinPerRow.x, minMaxCoinPerRow.y) * coinDist);
				laneIndex = Random.Range(0, numLanes);
			}
			//find the x
			xPos = -((numLanes - 1) * 0.5f * laneDist) + laneIndex * laneDist;
			path[i] = new Vector3(xPos, 1, i);
		}

		Singleton<LSTrackPartManager>.Instance.path = path;
	}

	private void CreateCoins(){
		// Rows begin at path index 50. Each row gets coins at 0.2 steps along a spline through its
		// stretch of the path, and a gap of 10 to 39 indices is then skipped.
		int index = 50;
		while(index < path.Length){
			//create a row of coins along the path
			int rowLength = Mathf.FloorToInt(Random.Range(minMaxCoinPerRow.x, minMaxCoinPerRow.y) * coinDist);
			Vector3[] pathSegment = GetPathSegment(index, index + rowLength);
			// A segment of one point or fewer means the row would start at or past the end of the
			// path.
			if(pathSegment.Length <= 1){
				break;
			}
			GoSpline spline = new GoSpline(pathSegment, true);
			spline.buildPath();

			for(float pct = 0; pct <= 1.0f; pct += 0.2f){
				//create game object
				if(pct > 1){
					break;
				}
				GameObject coin = (GameObject)Object.Instantiate(coinPrefab);
				coin.transform.parent = transform;
				Vector3 point = spline.getPointOnPath(pct);

				coin.transform.localPosition = point;
			}

			//go for the next row
			index += rowLength;

			//Leave a gap before the next row
			index += Random.Range((int)minMaxDistBtwRows.x, (int)minMaxDistBtwRows.y);
		}
	}

	private Vector3[] GetPathSegment(int startIndex, int endIndex){
		// Copies the path points from startIndex up to, but not including, endIndex, with endIndex
		// capped at the last path index.
		endIndex = Mathf.Min(endIndex, path.Length - 1);
		Vector3[] points = new Vector3[endIndex - startIndex];
		for(int i = 0; i < points.Length; i++){
			points[i] = path[startIndex + i];
		}

		return points;
	}

	private void CreateObstacles(){
		// Obstacles start at index 50 and are spaced like coin rows. Each goes in a lane other
		// than the path's lane at that index, which keeps it off the path.
		int index = 50;

		int lastIndex = -1;
		while(index < path.Length){
			Vector3 point = path[index];
			point.x = GetOtherRandomLaneXPos(point.x);
			//choose random one from the list
			int randIndex = 0;
			// Up to five draws try to avoid repeating the previous prefab, and the fifth draw is
			// kept either way.
			for(int j = 0; j < 5; j++){
				randIndex = Random.Range(0, obstaclePrefab.Length);
				if(lastIndex != randIndex){
					break;
				}
			}
			lastIndex = randIndex;
			GameObject obstacle = (GameObject)Object.Instantiate(obstaclePrefab[randIndex]);
			obstacle.transform.parent = transform;
			obstacle.transform.localPosition = point + new Vector3(0, -0.5f, 0);

			index += Mathf.FloorToInt(Random.Range(minMaxCoinPerRow.x, minMaxCoinPerRow.y) * coinDist);
		}
	}

	/// <summary>
	/// Lists every lane x except laneXPos and picks one at random. The exact float comparison
	/// matches because the same formula built the path; for example, 3 lanes 2 apart with laneXPos
	/// 0 give -2 or 2.
	/// </summary>
	private float GetOtherRandomLaneXPos(float laneXPos){
		int numLanes = LaneShifterController.Instance.NumLanes;
		float[] validLanes = new float[numLanes - 1];
		for(int i = 0, j = 0; i < numLanes && j < validLanes.Length; i++){
			float xPos = -((numLanes - 1) * 0.5f * LaneShifterController.Instance.LaneDist) + i * LaneShifterController.Instance.LaneDist;
			if(xPos != laneXPos){
				validLanes[j] = xPos;
				j++;
			}
		}

		return validLanes[Random.Range(0, validLanes.Length)];
	}
}
