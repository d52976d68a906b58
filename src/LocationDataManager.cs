/*
 * Data manager that collects every LocationData child and looks it up by ID. Its singleton is set
 * in Awake and cleared in OnDestroy only if it is still this object. Init loads save data under
 * the "locations" key.
 */
using UnityEngine;

public class LocationDataManager : IDataManager {

	const string SAVE_ID = "locations";

	/* singleton */
	
	private static LocationDataManager instance;
	public static LocationDataManager Instance { get { return instance; } }

	LocationData[] locations;
	
	void Awake() {
		instance = this;

		// Passing true includes inactive children.
		locations = GetComponentsInChildren<LocationData>(true);


	}

	void OnDestroy() {
		
		// cleanup for singleton
		if (this.Equals(instance)) {
			instance = null;
		} 
	}

	public override void Init() {

		SaveDataString saveData = SaveDataString.Load(SAVE_ID);
		
		if(saveData != null) {

		}
	}	

	#region GETTERS
	public LocationData GetLocationData(string locationID) {
		
		// Linear scan in which the first match wins; null is returned when no ID matches.
		for (int i = 0; i < locations.Length; i++) {
			if (locations[i].ID == locationID) {
				return locations[i];
			}

		}

		return null;
	}
	#endregion

	public override void Save() {}

}
