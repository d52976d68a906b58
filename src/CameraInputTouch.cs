using UnityEngine;

/// <summary>
/// Per-finger press state. It is a struct, so changes must go through the array element and not a
/// local copy.
/// </summary>
public struct CameraInputTouch
{
	//====================
	// MEMBERS
	//====================
	// Built in
	private bool isPressed;
	private Vector3 startPosition;
	private Vector3 currentPosition;
	private float startTime;
	private Transform pressedTransform;
	private Camera camera;
	private int layer;

	//====================
	// PROPERTIES
	//====================
	public Vector3 CurrentPosition
	{
		get { return currentPosition; }
	}

	//====================
	// PUBLIC METHODS
	//====================
	public void Init(LayerMask layerMask, Camera camera)
	{
		this.camera = camera;
		layer = layerMask.value;
	}

	public void Press(Vector3 position)
	{
		// Check for previous press
		currentPosition = position;
		// While the finger is held, the pressed object gets OnDrag every frame; only the first
		// frame of a press raycasts.
		if (isPressed)
		{
			if (pressedTransform != null)
			{
                pressedTransform.SendMessage("OnDrag", SendMessageOptions.DontRequireReceiver);
			}

			return;
		}

		// No previous touch so handle new one!
		isPressed = true;
		startPosition = position;
		
		// Get pressed GameObject
		pressedTransform = GetPressedTransform();

		// Log start time
		startTime = Time.realtimeSinceStartup;

		// If we hit, send event to said GameObject
		if (pressedTransform != null)
		{
            pressedTransform.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Release()
	{
		// No previous touch, don't bother...
		if ( !isPressed )
		{
			return;
		}
        
		isPressed = false;
		if (pressedTransform != null)
		{
			// If it is a quick touch, trigger an OnClick event
			if ((startTime >= Time.realtimeSinceStartup - 0.35f) && (Vector3.Distance(startPosition, currentPosition) < 50) && GetPressedTransform() == pressedTransform)
			{
				pressedTransform.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);		
			}

			// Lastly we send Release event
            pressedTransform.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);		
		}      
	}

	//====================
	// PRIVATE METHODS
	//====================
	private Transform GetPressedTransform()
	{
		RaycastHit hit;
		// Ray reaches 1000 units and only hits layers in the mask given to Init.
		if ( Physics.Raycast(camera.ScreenPointToRay(currentPosition), out hit, 1000, layer) )
		{
			return hit.transform;
		}
	
		return null;
	}
}
