/*
 * Drives the vehicle selection scene as a state machine. Once the required scenes are loaded, the
 * slider moves the camera across the vehicles, a click selects one and flies the camera to it, and
 * a purchase runs a coroutine that spends coins, slides the other vehicles aside and waits for
 * building to end. Update does per-frame work for each state, while selection, deselection and
 * unlock are called from outside and switch the state. The isBuilding field is shared: CoUnlock
 * waits on it and Exit clears it.
 */
using UnityEngine;
using System.Collections;

public class VehicleSelectorController : BuildSceneController
{
	public enum VehicleSelectorState
	{
		Init,
		ChooseVehicle,
		VehicleSelected,
		UnlockVehicle,
		LoadLaneShifter,
		BuildVehicle
	}
	
	[SerializeField] private Vector2 cameraXBounds;
	[SerializeField] private Transform cameraTransform;
	[SerializeField] private Transform uiDraggableTransform;
	[SerializeField] private BoxCollider uiBoundsCollider;
	[SerializeField] private UIVehicleSelectorPanelController vehicleSelectorController;
	/// <summary>
	/// Paired by array index with the vehicle data list, and the order also decides which vehicles
	/// slide left or right during an unlock.
	/// </summary>
	[SerializeField] private VehicleOptionController[] vehicles;
	[SerializeField] private Material matBlack;

	private Vector3 defaultLocalPosition;
	private Vector3 defaultLocalRotation;
	private VehicleSelectorState state;
	private Transform selectedVehicleTransform;
	private LSVehicleData selectedVehicleData;
	private Vector3 selectedDraggablePanelPosition;
	private bool isBuilding;
	/// <summary>
	/// Interpolation factor for bringing the camera back. It starts at 1 so the camera follows the
	/// slider at once, and deselection resets it to 0 so the camera eases back.
	/// </summary>
	private float cameraTime = 1f;

	public static VehicleSelectorController Instance
	{
		get { return (VehicleSelectorController) instance; }
	}

	public Transform CameraTransform
	{
		get { return cameraTransform; }
	}

	public Material MatBlack
	{
		get { return matBlack; }
	}

	public LSVehicleData SelectedVehicleData
	{
		get { return selectedVehicleData; }
	}

    protected override void Awake()
	{
		// Set first so that anything reaching Instance during initialization finds this object.
		instance = this;

		defaultLocalPosition = cameraTransform.localPosition;
		defaultLocalRotation = cameraTransform.localRotation.eulerAngles;

		StartCoroutine(CoInit());
	}

	/// <summary>
	/// Overridden empty so the base start logic does not run; setup happens in CoInit instead.
	/// </summary>
	protected override void Start()
	{
	}

	private void Update()
	{
		// Only the browsing and selected states need per-frame work, since the unlock and build
		// states are driven by CoUnlock.
		switch (state)
		{
			case VehicleSelectorState.ChooseVehicle:
				UpdateChooseVehicle();
				break;
			
			case VehicleSelectorState.VehicleSelected:
				UpdateVehicleSelected();
				break;
		}
	}
	
	public void Init()
	{
		state = VehicleSelectorState.ChooseVehicle;
		UICoinCounterController.Instance.Show(false);
		LSVehicleData data = LSVehicleDataManager.Instance.GetSelectedVehicle();
		SetSliderPosition(data.Number);
	}

	public override void Exit()
	{
        isBuilding = false;
    }

    /// <summary>
    /// A click while a vehicle is already selected never selects another one. It deselects in the
    /// selected state and is ignored during unlock or build.
    /// </summary>
    public void SelectVehicle(Transform vehicleTransform, LSVehicleData data)
	{
		if (selectedVehicleTransform != null)
		{
			if (state == VehicleSelectorState.VehicleSelected)
			{
				DeselectVehicle();
			}
			return;
		}

		CheerController.instance.Cheer();

		StartCoroutine(UIVehicleSelectorTutorialController.Instance.Hide());
		
		if (data.IsUnlocked)
		{
			vehicleSelectorController.ShowChooseBtn();
		}else{
			vehicleSelectorController.ShowPriceBtn(data.Price);
		}
		
		// Remembered so UpdateVehicleSelected can drop the selection once the slider is dragged
		// too far from this point.
		selectedDraggablePanelPosition = uiDraggableTransform.localPosition;
		state = VehicleSelectorState.VehicleSelected;
		
		selectedVehicleTransform = vehicleTransform;
		selectedVehicleData = data;
		
		// The camera target starts from the world position of the camera's default local position.
		// It then takes the vehicle's x, moves 8.1 lower and 10 further along z, and the rotation
		// is tilted by -6 degrees about x.
		Vector3 positionTakeAway = transform.localToWorldMatrix.MultiplyPoint(defaultLocalPosition);
		positionTakeAway.x = vehicleTransform.position.x;
		positionTakeAway.y -= 8.1f;
		positionTakeAway.z += 10f;
		
		Go.killAllTweensWithTarget(cameraTransform);
		Go
			.to(cameraTransform, 0.6f, new GoTweenConfig()
				.position(positionTakeAway)
				.localRotation(defaultLocalRotation + Vector3.left * 6f)
				.setEaseType(GoEaseType.ExpoOut))
			;
	}

	public void DeselectVehicle()
	{
		if (selectedVehicleTransform == null || state != VehicleSelectorState.VehicleSelected) return;

		StartCoroutine(UIVehicleSelectorTutorialController.Instance.Show());
		
		vehicleSelectorController.Hide();

		Go.killAllTweensWithTarget(cameraTransform);
		// Resetting to 0 makes UpdateChooseVehicle blend back gradually: t grows by deltaTime and
		// reaches 1 after one second, when the camera lands exactly on its slider-based target.
		cameraTime = 0f;
		// The slider recentres on the deselected vehicle, so the camera returns in front of it.
		SetSliderPosition(selectedVehicleData.Number);

		state = VehicleSelectorState.ChooseVehicle;
		selectedVehicleTransform = null;
		selectedVehicleData = null;
	}

	public void UnlockVehicle()
	{
		// Does nothing without a selection, or when the price is higher than the coin count.
		if (selectedVehicleData == null || selectedVehicleData.Price > GeneralDataManager.Instance.NumCoins) return;

		vehicleSelectorController.Hide();
		state = VehicleSelectorState.UnlockVehicle;
		// The vehicle is unlocked and saved before the coin animation starts.
		selectedVehicleData.Unlock();
		LSVehicleDataManager.Instance.Save();
		StartCoroutine(CoUnlock());
	}

	public void StartLaneShifter()
	{
		if (selectedVehicleData == null) return;
		LSVehicleDataManager.Instance.SelectVehicle(selectedVehicleData);
		// Only stores the choice and raises the inherited isDone flag.
		isDone = true;
	}

	private void CreateVehicles()
	{
		LSVehicleData[] datas = LSVehicleDataManager.Instance.Vehicles;
		// When the counts differ, no vehicle is initialised at all rather than pairing them
		// partially.
		if (datas.Length != vehicles.Length) return;

		for (int i = 0; i < vehicles.Length; i++)
		{
			vehicles[i].Init(datas[i]);
		}
	}

	private void UpdateChooseVehicle()
	{
		cameraTime = Mathf.Clamp01(cameraTime + Time.deltaTime);
		// The camera x follows the slider inversely: a panel x of 400 shifts the camera 10 units
		// left of its default position.
		cameraTransform.localPosition = Vector3.Lerp(cameraTransform.localPosition, defaultLocalPosition + Vector3.left * (uiDraggableTransform.localPosition.x * 0.025f), cameraTime);
		cameraTransform.localRotation = Quaternion.Lerp(cameraTransform.localRotation, Quaternion.Euler(defaultLocalRotation), cameraTime);
	}

	private void UpdateVehicleSelected()
	{
		if (Mathf.Abs(selectedDraggablePanelPosition.x - uiDraggableTransform.localPosition.x) > 50f)
		{
			DeselectVehicle();
		}
	}

	protected override IEnumerator CoInit()
	{
		// Hack
		if (DataManager.Instance == null)
		{
			yield return Application.LoadLevelAdditiveAsync("Data");
		}

		if (UIManager.Instance == null)
		{
			yield return Application.LoadLevelAdditiveAsync("UI");

			Singleton<UIScreenWipeController>.Instance.Open();
		}
		
		CreateVehicles();
		Init();
	}

	private void SetSliderPosition(int vehicleNumber)
	{
		UIPanel panel = uiDraggableTransform.GetComponent<UIPanel>();
		Vector4 region = panel.baseClipRegion;
		Vector2 clipOffset = panel.clipOffset;
		Vector3 pos = uiDraggableTransform.localPosition;
		
		// Maps the vehicle number linearly onto the slider x, starting at 476 for vehicle 0 and
		// spanning the collider width minus the clip width. With width 2000, clip 952, five
		// vehicles and number 2: 476 - 1048 * 0.5 = -48.
		pos.x = 476f - (uiBoundsCollider.size.x - region.z) * (vehicleNumber / (vehicles.Length - 1f));
		uiDraggableTransform.localPosition = pos;
		
		// Offsetting the clip by the opposite of the panel position keeps the visible window in
		// place while the content moves.
		clipOffset.x = -pos.x;
		panel.clipOffset = clipOffset;
	}

	private IEnumerator CoUnlock()
	{
		UIMapPanelController mapPanel = UIManager.Instance.Get<UIMapPanelController>();
		mapPanel.EnableMapButton(false);
		
		// Coins fly out from the selected vehicle, and the loop below waits until the flying coin
		// manager reports that it is done.
		Singleton<FlyingCoinManager>.Instance.Spend(selectedVehicleData.Price, selectedVehicleTransform, Camera.main);
		
		while (!Singleton<FlyingCoinManager>.Instance.IsDone) yield return null;

		UICoinCounterController.Instance.Show(false);

		yield return new WaitForSeconds(0.6f);

		bool isLeft = true;
		float slideDistance = 23f;
		Vector3 newWorldPosition = Vector3.zero;

		// Vehicles before the selected one in the array slide 23 units left and those after it
		// slide 23 units right, while the selected one stays in place.
		for (int i = 0; i < vehicles.Length; i++)
		{
			Transform t = vehicles[i].transform;
			newWorldPosition = t.position;
            
			if (t.Equals(selectedVehicleTransform))
			{
				isLeft = false;
				continue;
			}

			if (isLeft)
			{
				newWorldPosition.x -= slideDistance;
			}
			else
			{
				newWorldPosition.x += slideDistance;
			}

			Go.to(t, 3f, new GoTweenConfig().position(newWorldPosition).setEaseType(GoEaseType.ExpoOut));
		}

		state = VehicleSelectorState.BuildVehicle;
		isBuilding = true;
        
		mapPanel.EnableMapButton(true);
		
		// The current slider position is saved for after building. During the build the slider is
		// set to vehicle 0 and scrolling is turned off.
		Vector3 sliderPosition = uiDraggableTransform.localPosition;
		SetSliderPosition(0);
		
		UIScrollView draggablePanel = uiDraggableTransform.GetComponent<UIScrollView>();
		draggablePanel.enabled = false;

		// Waits until Exit clears isBuilding.
		while (isBuilding)
		{
			yield return null;
		}

		isLeft = true;

		// Reverses the earlier slide, bringing every other vehicle back 23 units over one second.
		for (int i = 0; i < vehicles.Length; i++)
		{
			Transform t = vehicles[i].transform;
			newWorldPosition = t.position;

			if (t.Equals(selectedVehicleTransform))
			{
				isLeft = false;
				continue;
			}

			if (isLeft)
			{
				newWorldPosition.x += slideDistance;
			}
			else
			{
				newWorldPosition.x -= slideDistance;
			}

			Go.to(t, 1f, new GoTweenConfig().position(newWorldPosition).setEaseType(GoEaseType.ExpoOut));
		}
		
		VehicleOptionController optionController = selectedVehicleTransform.GetComponent<VehicleOptionController>();
		GameObject shadowObj = optionController.VehicleShadowObj;

		Material material = shadowObj.renderer.material;
		Color color = material.color;

		// The tween's target is the shadow's own color, read before its alpha is set to zero, so
		// the shadow fades in from transparent.
		Go.to(material, 0.5f, new GoTweenConfig().materialColor(color, "_Color"));
		material.color = new Color(color.r, color.g, color.b, 0);

		shadowObj.SetActive(true);

		yield return new WaitForSeconds(1f);

		// Restores scrolling and the saved slider position, then returns to the selected state
		// with the choose button shown.
		draggablePanel.enabled = true;
		uiDraggableTransform.localPosition = sliderPosition;
		vehicleSelectorController.ShowChooseBtn();
		state = VehicleSelectorState.VehicleSelected;
	}
}
