/*
 * Owns the vehicles found among this object's children. It loads and saves their unlock states
 * under one save entry, and keeps the selected vehicle's number in PlayerPrefs.
 */
using UnityEngine;

public class LSVehicleDataManager : IDataManager {
	private const string SAVE_ID = "ls_vehicles";
	private const string SAVE_SELECTED_ID = "ls_vehicleSelected";
	private static LSVehicleDataManager instance;
	private LSVehicleData[] vehicles;
	[SerializeField]
	private LSVehicleData selectedVehicle;

	#region Accessors 
	public static LSVehicleDataManager Instance{
		get{return instance;}
	}
	
	public LSVehicleData[] Vehicles{
		get{return vehicles;}
	}
	#endregion
	
	void Awake(){
		instance = this;
		vehicles = GetComponentsInChildren<LSVehicleData>();
	}
	
	void OnDestroy(){
		// Clears the static instance only if it still refers to this object, so a newer manager
		// stays set.
		if(Equals(instance)){
			instance = null;
		}
	}
	
	public override void Init(){
		SaveDataString saveData = SaveDataString.Load(SAVE_ID);
		// Without saved data, each vehicle keeps its inspector unlock state.
		if(saveData != null){
			foreach(LSVehicleData vehicle in vehicles){
				vehicle.Init(saveData);
			}
		}
	}

	public override void Save (){
		SaveDataString saveData = new SaveDataString(SAVE_ID);
		foreach(LSVehicleData vehicle in vehicles){
			saveData.Add(vehicle.ID, vehicle.GetSaveString());
		}
		saveData.Save();
	}

	public void SelectVehicle(LSVehicleData vehicleData){
		selectedVehicle = vehicleData;
		PlayerPrefs.SetInt(SAVE_SELECTED_ID, vehicleData.Number);
		PlayerPrefs.Save();
	}
	
	public LSVehicleData GetSelectedVehicle(){
		// The stored number, 0 if none is stored, is accepted only for an unlocked vehicle, and a
		// locked match ends the search. If no match is accepted, the result falls back to the
		// first child vehicle and is cached for later calls.
		if(selectedVehicle == null){
			int vehicleNumber = PlayerPrefs.GetInt(SAVE_SELECTED_ID, 0);
			//get from prefs system
			for(int i = 0; i < vehicles.Length; i++){
				LSVehicleData vehicle = vehicles[i];
				if(vehicle.Number == vehicleNumber){
					if(vehicle.IsUnlocked){
						selectedVehicle = vehicle;
					}else{
						break;
					}
				}
			}
			if(selectedVehicle == null){
				selectedVehicle = vehicles[0];
			}
		}
		
		return selectedVehicle;
	}
}
