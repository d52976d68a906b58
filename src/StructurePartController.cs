/*
 * Controls one structure part. The same class serves both the originals that become ghosts and the
 * clones the player drags. Init records a part's home transform. UpdateDrag keeps an idle clone
 * under its UI slot or makes it follow the finger. UpdatePosition snaps the part into any
 * interchangeable slot it comes near on screen, marking that slot's part assembled and raising
 * OnPartAssembled.
 */
using UnityEngine;

public class StructurePartController : MonoBehaviour
{
    #region Public Delegates

    public delegate void EventHandler(StructurePartController structurePartController);

    #endregion

    #region Variables

    [SerializeField]
    private float uiScale = 1;

    [SerializeField]
    private Vector3 rotationOffSet = new Vector3(0, 0, -1);

    [SerializeField]
    private Vector3 positionOffset = Vector3.zero;

	/// <summary>
	/// -100 means no drag is in progress. Other negative values are treated as the mouse, and the
	/// rest as touch IDs.
	/// </summary>
	private int fingerID = -100;

	/// <summary>
	/// These are other original parts this one may stand in for. InitSimilarityList replaces them
	/// with their clones.
	/// </summary>
	[SerializeField]
	private StructurePartController[] similarParts = new StructurePartController[0];

    /// <summary>
    /// The world distance required to add the object.
    /// </summary>
    [SerializeField]
    private float worldDistance = 1;

    public bool debugMode;

    private Vector3 defaultLocalScale;

    private Vector3 defaultLocalPosition;

    private Vector3 defaultLocalRotation;

    private UIStructurePartController uiStructurePartController;

    private bool isAssembled;

    private int layerDefault;

    private int layerStructure;

    #endregion

    #region Delegates and events

    public event StructurePartController.EventHandler OnPartAssembled;

    #endregion

    #region Properties

    public bool IsAssembled
    {
        get
        {
            return isAssembled;
        }
    }

    #endregion

    #region Commands

    /// <summary>
    /// This must run while the part sits at home, since its current local transform becomes the
    /// snap target and the base for tilting.
    /// </summary>
    public void Init(bool hide)
    {
        defaultLocalScale = transform.localScale;

        defaultLocalPosition = transform.localPosition;

        defaultLocalRotation = transform.localRotation.eulerAngles;

        layerDefault = gameObject.layer;

        layerStructure = LayerMask.NameToLayer("Structure Part");

        Renderer[] renderers = GetComponentsInChildren<Renderer>();

        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = !hide;
        }
    }

	public void InitSimilarityList(StructurePartController[] assemblyParts, StructurePartController[] originalParts)
	{
		int index = -1;

		for(int i = 0; i < similarParts.Length; i++)
		{
			// Each entry must appear in originalParts, because its index there picks the clone
			// cloned from it.
			index = System.Array.IndexOf(originalParts, similarParts[i]);
			similarParts[i] = assemblyParts[index];
		}

		// This guarantees a part can snap into its own slot. Example: a part listing only B ends
		// with B's clone followed by itself.
		index = System.Array.IndexOf(similarParts, this);

		if(index == -1)
		{
			System.Array.Resize(ref similarParts, similarParts.Length + 1);

			similarParts[similarParts.Length - 1] = this;
		}
	}

    public void MakeGhost(Material ghostMaterial)
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>();

        foreach (Renderer r in renderers)
        {
            r.enabled = true;

            r.material = ghostMaterial;
        }

        Go.from(transform, 0.5f, new GoTweenConfig().scale(0.5f).setEaseType(GoEaseType.QuadIn));
    }

	public void StartDrag()
	{
	    UpdatePosition(new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y), true);

	    fingerID = UICamera.currentTouchID;

	    SetScaleControl(true);
	}

	public void StopDrag()
	{
		fingerID = -100;

		// The part is parked far away, and the next UpdateDrag returns it under its UI slot.
		transform.localPosition = new Vector3(-1000, -1000, 1000);
	}

	public void Bounce()
	{
		Vector3 defaultScale = transform.localScale;

		transform.localScale *= 1.4f;

		Go.to(transform, 1f, new GoTweenConfig().scale(defaultScale).setEaseType(GoEaseType.ExpoOut)).setOnCompleteHandler(s =>
		{
			SetScaleControl(true);
		});
	}

	private void SetScaleControl(bool toggle)
	{
	}

    public void UpdateDrag()
    {
        // Assembled parts stay where they snapped, and parts with no UI slot stay parked.
        if(isAssembled || uiStructurePartController == null)
        {
            return;
        }

        if (fingerID == -100)
        {
            // While idle, the part sits under its slot at uiScale with snapping off, so resting in
            // the panel never assembles it.
            transform.localScale = defaultLocalScale * uiScale;

            Vector3 slotScreenPosition = BuildSceneController.Instance.uiCamera.WorldToScreenPoint(uiStructurePartController.transform.position);

            UpdatePosition(slotScreenPosition, false);

            gameObject.layer = layerDefault;
        }
        else
        {
            transform.localScale = defaultLocalScale;

            gameObject.layer = layerStructure;

            if (fingerID < 0)
            {
                if (Input.GetMouseButton(0))
                {
                    UpdatePosition(new Vector3(Input.mousePosition.x, Input.mousePosition.y), true);
                }
            }
            else
            {
                UpdatePosition(new Vector3(UICamera.GetTouch(fingerID).pos.x, UICamera.GetTouch(fingerID).pos.y), true);
            }
        }
    }

    public void SetUIController(UIStructurePartController uiPartController)
    {
        this.uiStructurePartController = uiPartController;
    }

    private void UpdatePosition(Vector3 touchPosition, bool isSnapable)
    {
        var cameraRef = BuildSceneController.Instance.mainCamera;
        var homeWorldPosition = transform.parent.TransformPoint(defaultLocalPosition);
        // The screen point takes the depth of the part's home along the camera's view axis, so the
        // part is dragged on the plane of its target.
        touchPosition.z = Vector3.Project(homeWorldPosition - cameraRef.transform.position, cameraRef.transform.forward).magnitude;

        Vector3 position = cameraRef.ScreenToWorldPoint(touchPosition);

        // Tilt and offset grow with the part's local X distance from home on the previous frame.
        // Example: 10 units off with the default offset gives a z rotation of -15 degrees. The
        // position shift is clamped to 30 units either way.
        transform.localRotation = Quaternion.Euler(defaultLocalRotation + rotationOffSet * ((transform.localPosition.x - defaultLocalPosition.x) * 1.5f));

        position += positionOffset * Mathf.Clamp(transform.localPosition.x - defaultLocalPosition.x, -30, 30);

        transform.position = position;

        for (int i = 0; i < similarParts.Length; i++)
        {
			StructurePartController sp = similarParts[i];
			
            Vector3 startPosition = transform.position;
            Vector3 endPosition = sp.transform.parent.position + sp.transform.parent.rotation * sp.defaultLocalPosition;

            // The first nearby, unfilled similar slot wins while snapping is allowed, and the
            // break stops after one snap.
            if (IsWithinScreenDistance(Camera.main, startPosition, endPosition, new Vector3(worldDistance, 0, 0)) && !sp.IsAssembled && isSnapable)
            {
				sp.transform.localPosition = sp.defaultLocalPosition;
	            sp.transform.localRotation = Quaternion.Euler(sp.defaultLocalRotation);
	            sp.transform.localScale = Vector3.one;

	            // When this part lands in another part's slot, each UI controller is handed the
	            // other part, and that other part is the one marked assembled.
	            bool changed = ChangePlaces(sp);

	            sp.gameObject.layer = sp.layerDefault;
	            sp.isAssembled = true;

	            // BuildStepData listens here, destroying the matching ghost and finishing the step
	            // once every clone is in.
	            sp.OnPartAssembled(sp);

	            SoundEffectManager.Instance.PlaySoundEffect(SoundEffectID.BuildAssemble);

	            AssembleEffectController effect = Singleton<PoolManager>.Instance.GetPoolable<AssembleEffectController>();
	            
	            effect.transform.position = position;

	            effect.Init();

	            if(CheerController.instance != null)
	            {   
		            CheerController.instance.Cheer();
	            }

	            if(BuildSceneController.Instance.ReceiveCoinsForBuilds)
	            {
		            // Integer Random.Range excludes the maximum, giving two or three coins.
		            Singleton<FlyingCoinManager>.Instance.Collect(Random.Range(2, 4), sp.transform, cameraRef, true);
	            }

	            if(changed && uiStructurePartController != null)
	            {
		            StopDrag();
	            }

	            break;
	        }
        }
    }

    private bool ChangePlaces(StructurePartController other)
    {
		if(other.Equals(this))
		{
			return false;
		}
		
		var myController = uiStructurePartController;
		var otherController = other.uiStructurePartController;

		myController.Change(other);
		otherController.Change(this);

        return true;
    }

    private static bool IsWithinScreenDistance(Camera camera, Vector3 worldPosition0, Vector3 worldPosition1, Vector3 worldDistance)
    {
        // The world offset is turned into a screen length at the first point, and the two lengths
        // are compared as squares. Example: if worldDistance spans 40 pixels there, points under
        // 40 pixels apart count as near.
        Vector2 screen0 = camera.WorldToScreenPoint(worldPosition0);
        Vector2 screen1 = camera.WorldToScreenPoint(worldPosition1);
        Vector2 screen2 = camera.WorldToScreenPoint(worldPosition0 + worldDistance);

        Vector2 screenDistanceA = screen0 - screen1;
        Vector2 screenDistanceB = screen0 - screen2;

        return screenDistanceA.sqrMagnitude < screenDistanceB.sqrMagnitude;
    }

    #endregion
}
