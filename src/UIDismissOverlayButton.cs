/*
 * Clicking tells UIOverlayManager to dismiss the overlay it is currently showing.
 */
using UnityEngine;

public class UIDismissOverlayButton : MonoBehaviour 
{
    void OnClick()
    {
        UIOverlayManager.Instance.DismissOverlay();
    }
}
