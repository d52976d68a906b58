using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraInputController : Singleton<CameraInputController>
{
	//====================
	// MEMBERS
	//====================
	[SerializeField]
	private LayerMask layers;

	private Camera currentCamera;
	private int currentInputTouch;
	/// <summary>
	/// One slot per fingerId from 0 to 19; touches with a higher fingerId are never matched.
	/// </summary>
	private CameraInputTouch[] inputTouches = new CameraInputTouch[20];

	//====================
	// PROPERTIES
	//====================
	public Vector3 CurrentInputTouchPosition
	{
		get { return inputTouches[currentInputTouch].CurrentPosition; }
	}

	//====================
	// AWAKE / UPDATE
	//====================
	private void Awake()
	{
		// Cache camera component
		currentCamera = gameObject.camera;

		// Init touches
		for (int i = 0; i < inputTouches.Length; i++)
		{
			// Elements are structs, so Init is called on the array element in place, not on a
			// copy.
			inputTouches[i].Init(layers, currentCamera);
		}
	}

	private void Update()
	{
		// While input is blocked, slots keep their state and no press, drag or release events are
		// sent.
		if (!CInput.AllowInput)
		{
			return;
		}

		// Try and find each finger in our current touches
		for (int i = 0; i < inputTouches.Length; i++)
		{
			// Get the active finger, if it exists
			Touch? activeFinger = null;
			// Slot index equals fingerId, so each slot follows one finger for as long as it stays
			// down.
			for (int j = 0; j < Input.touches.Length; j++)
			{
				if (Input.touches[j].fingerId == i)
				{
					activeFinger = Input.touches[j];
					break;
				}
			}

			if (activeFinger.HasValue)
			{
				// Assign the current touch to update for this instance
				currentInputTouch = i;
				inputTouches[i].Press(activeFinger.Value.position);
			}
			else
			{
				// Runs for every slot without a finger; Release returns at once unless that slot was
				// pressed.
				inputTouches[i].Release();
			}
		}
	}
}
