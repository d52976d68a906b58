/*
 * Turns presses on the two arrow buttons into lane changes on the LSVehicleController singleton,
 * and shows or hides both arrows together through their UIPopInTweenController components.
 */
using UnityEngine;

public class LSUIPanelController : Singleton<LSUIPanelController> {
	#region Arrows
	[SerializeField]
	private GameObject btnLeftArrow;

	[SerializeField]
	private GameObject btnRightArrow;
	#endregion

	#region Arrows Mechanics
	/// <summary>
	/// The pressed object is matched by reference: the left arrow gives -1, the right arrow gives
	/// +1, and any other object does nothing.
	/// </summary>
	public void PressArrowBtn(GameObject btn) {
		if (btn == btnLeftArrow) {
			Singleton<LSVehicleController>.Instance.ChangeLane(-1);
		}
		
		if (btn == btnRightArrow) {
			Singleton<LSVehicleController>.Instance.ChangeLane(1);
		}
	}
	#endregion
	
	#region UI Visibility
	public void ShowUI() {
		btnLeftArrow.GetComponent<UIPopInTweenController>().Show();
		btnRightArrow.GetComponent<UIPopInTweenController>().Show();
	}
	
	public void HideUI() {
		btnLeftArrow.GetComponent<UIPopInTweenController>().Hide();
		btnRightArrow.GetComponent<UIPopInTweenController>().Hide();
	}
	#endregion
}
