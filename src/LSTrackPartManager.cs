/*
 * Builds the track at start from random segment prefabs laid end to end along z, finishing with a
 * fixed final segment, and exposes the resulting length. It also draws the path set by the spawner
 * as red gizmo lines.
 */
using UnityEngine;

public class LSTrackPartManager : Singleton<LSTrackPartManager> {
	[SerializeField]
	private LSTrackPartController[] lsTrackPrefabs;
	[SerializeField]
	private LSTrackPartController endLsTrackPrefab;
	[SerializeField]
	private int numTracks;

	private LSTrackPartController[] tracks;
	private float trackLength;
	public Vector3[] path;

	#region Accessors 
	public float TrackLength{
		get{return trackLength;}
	}
	#endregion
	// Use this for initialization
	void Start () {
		Init();
	}
	
	public void Init(){
		CreateTracks();
	}

    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        if (path.Length < 1) {
            return;
        }
        for (int i = 0; i < path.Length - 1; i++) {
           Gizmos.DrawLine(path[i], path[i + 1]);
        }
    }

	private void CreateTracks(){
		int lastPrefabIndex = -999;
		tracks = new LSTrackPartController[numTracks];
		int i = 0;
		while(i < numTracks){
			if(i < numTracks - 1){
				int prefabIndex = Random.Range(0, lsTrackPrefabs.Length);
				// A repeat of the previous prefab is redrawn without advancing i, so neighbouring
				// segments differ.
				if(prefabIndex == lastPrefabIndex){
					continue;
				}
				tracks[i] =(LSTrackPartController)Object.Instantiate(lsTrackPrefabs[prefabIndex]);
				lastPrefabIndex = prefabIndex;
			}else{
				//add the boss scene at the end
				tracks[i] =(LSTrackPartController)Object.Instantiate(endLsTrackPrefab);
			}
			tracks[i].transform.parent = transform;
			tracks[i].transform.localPosition = Vector3.forward * (49.9f * i);
			// Segments sit 49.9 units apart, so trackLength ends at 49.9 times (numTracks - 1),
			// the start of the final segment, and 50 is then taken off. For example, 5 tracks give
			// 199.6 - 50 = 149.6.
			trackLength = 49.9f * i;
			i++;
		}
		//need to subtract the last step as that's the boss area
		trackLength -= 50;
	}
}
