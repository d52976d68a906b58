using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class UIVehicleSelectorTutorialController : UIPanelController
{
    [SerializeField, Header ("UI Camera")]
    UnityEngine.Camera uiCamera;

    [SerializeField, Header ("UI Sprite")]
    UISprite sprite;

    [Header ("Target")]
    [SerializeField]
    Transform target;

    [SerializeField]
    UnityEngine.Camera targetCamera;

    bool isFirstRun;

    Vector3 initialSpriteScale = Vector3.zero;

    [SerializeField]
    Vector3 targetOffset = Vector3.zero;

    public static UIVehicleSelectorTutorialController Instance { get; private set; }

	void Awake()
	{
        Instance = this;

        initialSpriteScale = sprite.transform.localScale;

        // The flag is set to false straight away, so only the very first launch ever shows the
        // pointer.
        isFirstRun = PlayerPrefs.GetString ("firstRun", "true").Equals ("true");
        PlayerPrefs.SetString ("firstRun", "false");

        if (!isFirstRun) {
            sprite.enabled = false;
        } else {
            // Loops forever, pulsing the sprite between full and 80% scale.
            Go.to (sprite.transform, 0.9f, new GoTweenConfig ().scale (initialSpriteScale * 0.8f).setIterations (-1).setEaseType (GoEaseType.Linear));
        }
	}

	void OnDestroy()
	{
		if (Equals(Instance))
            Instance = null;
	}

    void LateUpdate()
    {
        // While the sprite is hidden the screen mapping is skipped.
        if (!sprite.enabled) {
            return;
        }

        // Get the target's screen space position.
        Vector3 positionOnScreen = targetCamera.WorldToScreenPoint ((target.position + targetOffset));
        // Convert the screen space position position into the UI's world space and update the UI's position.
        sprite.transform.position = uiCamera.ScreenToWorldPoint (positionOnScreen);

        // We don't want the UI to move on the z axis so ensure we reset the position on this axis.
        Vector3 finalPosition = sprite.transform.localPosition;
        // Only z is reset, so the sprite keeps the x and y that the camera mapping gave it.
        finalPosition.z = 0;
        sprite.transform.localPosition = finalPosition;
    }

	public override void Init()
	{
	}

	public override IEnumerator Show()
	{
        if(isFirstRun)
        {
            sprite.enabled = true;
        }

		yield return null;
	}

	public override IEnumerator Hide()
	{
        sprite.enabled = false;
		yield return null;
	}
}
