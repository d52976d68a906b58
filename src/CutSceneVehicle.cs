/*
 * Activates the cutscene vehicle whose index equals the selected vehicle's Number and deactivates
 * the rest. With no data manager or no selection, it shows the first one. A Number outside the
 * array leaves every vehicle hidden.
 */
using UnityEngine;

public class CutSceneVehicle : MonoBehaviour
{
	[SerializeField]
	private GameObject[]    vehicles;

	private void Start()
	{
		if (LSVehicleDataManager.Instance == null ||
			LSVehicleDataManager.Instance.GetSelectedVehicle() == null)
		{
			DisableAll();
			vehicles[0].SetActive(true);
		}else
		{
			for(int i = 0; i < vehicles.Length; i++)
			{
				if( i == LSVehicleDataManager.Instance.GetSelectedVehicle().Number )
				{
					vehicles[i].SetActive (true);
				}else
				{
					vehicles[i].SetActive (false);
				}
			}
		}
	}

	private void DisableAll()
	{
		foreach( GameObject go in vehicles )
		{
			go.SetActive(false);
		}
	}
}
