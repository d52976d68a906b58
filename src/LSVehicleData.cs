/*
 * Holds one vehicle's configured id, prefab, price, number and unlock state, and reads or produces
 * its saved unlock flag.
 */
using UnityEngine;

public class LSVehicleData : MonoBehaviour {
	[SerializeField]
	private string id;
	[SerializeField]
	private LSVehicleController lsVehiclePrefab;
	[SerializeField]
	private int price;
	[SerializeField]
	private int number;
	[SerializeField]
	private bool isUnlocked;
	
	#region Accessors 
	public string ID{
		get{return id;}
	}
	
	public LSVehicleController LSVehiclePrefab{
		get{return lsVehiclePrefab;}
	}
	
	public int Price{
		get{return price;}
	}

	public int Number{
		get{return number;}
	}
	
	public bool IsUnlocked{
		get{return isUnlocked;}
	}
	#endregion
	
	public void Init(SaveDataString saveDataString){
		// A vehicle unlocked in the inspector stays unlocked; otherwise the first saved value
		// under its id decides.
		if(!isUnlocked){
			isUnlocked = saveDataString.GetBool(id, 0, false);
		}
	}
	
	public void Unlock(){
		isUnlocked = true;
	}

	public void Select(){
		LSVehicleDataManager.Instance.SelectVehicle(this);
	}
	
	public string[] GetSaveString(){
		// Saves a single value, which is "true" when the vehicle is unlocked.
		return new string[]{isUnlocked ? "true" : string.Empty};
	}
}
