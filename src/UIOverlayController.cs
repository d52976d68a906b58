/*
 * Base for overlay panels. Show and Hide slide the panel with a UIPopInTweenController added on
 * first use and wait for the tween's in or out duration, so callers that yield on them resume once
 * the slide ends.
 */
using UnityEngine;
using System.Collections;

public abstract class UIOverlayController : UIPanelController 
{
    protected UIPopInTweenController popInController;

    public abstract void Init(UIOverlayData overlayData);
    /// <summary>
    /// The parameterless Init required by UIPanelController does nothing; overlays take their
    /// content through Init(UIOverlayData).
    /// </summary>
    public override void Init() {}

    public virtual void OnHidden()
    {

    }

    public override IEnumerator Show()
    {
        GetPopInController().Show();
        yield return new WaitForSeconds(GetPopInController().InDuration);
    }

    public override IEnumerator Hide()
    {
        GetPopInController().Hide();
        yield return new WaitForSeconds(GetPopInController().OutDuration);
    }

    UIPopInTweenController GetPopInController()
    {
        if(popInController == null)
        {
            popInController = gameObject.AddComponent<UIPopInTweenController>();
            // The panel is moved 2000 units below where it sits, then slides in over 0.8 s and out
            // over 0.3 s.
            popInController.Init(Vector3.down*2000, 0.8f, 0.3f);
        }
        return popInController;
    }
}
