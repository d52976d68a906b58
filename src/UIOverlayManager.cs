/*
 * Shows queued overlays one after another over a half-transparent black background. QueueOverlay
 * adds data and starts CoShowOverlays if it is not already running; that coroutine disables the
 * panel buttons through UIManager, then for each item shows an overlay, waits for DismissOverlay,
 * hides it, and finally re-enables the buttons. The background tween runs as a separate coroutine
 * alongside each overlay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIOverlayManager : Singleton<UIOverlayManager> 
{
    [SerializeField] float fadeSeconds;
    [SerializeField] UITexture background;

    private UIOverlayController[] overlays;
    private Queue<UIOverlayData> overlayQueue = new Queue<UIOverlayData>();
    private bool isShowingOverlay;
    private bool shouldDismiss;

    public void QueueOverlay(UIOverlayData uiOverlayData)
    {
        overlayQueue.Enqueue(uiOverlayData);

        // The running coroutine drains the queue itself, so a second one is started only when none
        // is active.
        if (!isShowingOverlay)
            StartCoroutine(CoShowOverlays());
    }

    public void DismissOverlay()
    {
        // Only sets a flag; CoShowOverlays polls it each frame and then hides the overlay.
        shouldDismiss = true;
    }

    void Awake()
    {
        // Includes inactive children so every overlay is found, and all start hidden.
        overlays = GetComponentsInChildren<UIOverlayController>(true);
        foreach(UIOverlayController overlayController in overlays)
            overlayController.gameObject.SetActive(false);
    }

    void ToggleBackgroundOverlay(bool show)
    {
        // Show targets alpha 0.5, hide targets alpha 0.
        StartCoroutine(CoFadeBackground(new Color(0, 0, 0, show?0.5f:0f)));
    }

    IEnumerator CoFadeBackground(Color fadeColor)
    {
        background.enabled = true;
        Go.to(background, fadeSeconds, new GoTweenConfig().colorProp("color", fadeColor));
        yield return new WaitForSeconds(fadeSeconds);
        // After a fade to zero alpha the texture is disabled; for any other alpha it stays on.
        if(fadeColor.a == 0)
            background.enabled = false;
    }

    IEnumerator CoShowOverlays()
    {
        isShowingOverlay = true;
        UIManager.Instance.Deactivate();

        while(overlayQueue.Count > 0)
        {
            StartCoroutine(CoFadeBackground(new Color(0, 0, 0, 0.5f)));

            UIOverlayData overlayData = overlayQueue.Dequeue();
            UIOverlayController overlayController = GetOverlayControllerByOverlayData(overlayData);
            if(overlayController != null)
            {
                overlayController.gameObject.SetActive(true);
                overlayController.Init(overlayData);
                yield return StartCoroutine(overlayController.Show());

                // Reset after the show animation, so a dismiss arriving while the overlay slides
                // in is discarded.
                shouldDismiss = false;
                
                //wait to dismiss overlay
                while(!shouldDismiss)
                    yield return null;

                // The background fades out only after the last queued item, so consecutive
                // overlays keep it dimmed.
                if(overlayQueue.Count == 0)
                    StartCoroutine(CoFadeBackground(new Color(0, 0, 0, 0f)));

                yield return StartCoroutine(overlayController.Hide());
                overlayController.OnHidden();
                overlayController.gameObject.SetActive(false);
            }
        }

        UIManager.Instance.Activate();
        isShowingOverlay = false;

        // Starts another pass if items were added while the flag was still set.
        if(overlayQueue.Count > 0)
            StartCoroutine(CoShowOverlays());
    }

    UIOverlayController GetOverlayControllerByOverlayData(UIOverlayData uiOverlayData)
    {
        return null;
    }

    UIOverlayController GetOverlayControllerByType<T>()
    {
        // Returns the first overlay whose type is assignable to T, or null.
        for(int i = 0; i < overlays.Length; i++)
        {
            if(overlays[i] is T)
                return overlays[i];
        }

        return null;
    }

}
