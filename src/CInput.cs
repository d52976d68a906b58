/*
 * Offers a static input gate built on one child button. AllowInput is true while the button's
 * collider is disabled, or during the frame in which it was clicked. Awake must run first, because
 * SetInputCaptureEnabled uses the static button reference.
 */
using UnityEngine;

public class CInput : MonoBehaviour
{
    #region Private variables

    private static CInputButton inputButton;

    #endregion

    #region Properties

    private static int clickFrame = -1;
    
    public static bool AllowInput
    {
        get
        {
	        return (inputButton != null && inputButton.collider.enabled == false) ||  clickFrame == Time.frameCount;
        }
    }

    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        inputButton = GetComponentInChildren<CInputButton>();

        inputButton.onClick += OnClick;

        inputButton.collider.enabled = false;
    }

    #endregion

    #region Handlers

    private void OnClick()
    {
        clickFrame = Time.frameCount;
    }

    #endregion

    #region Commands

    public static void SetInputCaptureEnabled(bool isEnabled)
    {
        inputButton.collider.enabled = isEnabled;
    }

    #endregion
}
