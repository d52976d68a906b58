/*
 * Switches the scene's panels one at a time and gates their buttons. Start collects every
 * UIPanelController child except overlays, deactivates the hideable ones, disables all colliders
 * and then shows firstPanel. ChangePanel runs a coroutine that hides the current hideable panel,
 * waits for unused assets to unload, then activates, inits and shows the new panel before enabling
 * its buttons. A static flag drops further ChangePanel calls until that coroutine finishes.
 * UIOverlayManager calls Deactivate and Activate around its overlays to turn buttons off and back
 * on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public UIPanelController firstPanel;
    private UIPanelController[] panels;
    private UIPanelController currentPanel;
    private UIPanelController previousPanel;
    /// <summary>
    /// Static so ChangePanel, itself static, can test it without the instance; it is the only guard
    /// against overlapping panel changes.
    /// </summary>
    private static bool isChangingPanel;
    private AudioListener listener;

    private static UIManager instance = null;

    public UIPanelController CurrentPanel
    {
        get { return currentPanel; }
    }

    public static UIManager Instance
    {
        get { return instance; }
    }

    public static bool IsChangingPanel
    {
        get { return isChangingPanel; }
    }

    public UIPanelController PreviousPanel
    {
        get { return previousPanel; }
    }

    public static void ChangePanel(UIPanelController newPanel)
    {
        // Requests made while a change is running are dropped, not queued; a button pressed during
        // a transition does nothing.
        if (!isChangingPanel)
            instance.StartCoroutine(instance.CoChangePanel(newPanel));
    }

    public void Activate()
    {
        if (currentPanel)
            currentPanel.EnableButtons();
    }

    public void Deactivate()
    {
        foreach (UIPanelController uiPanelController in panels)
        {
            uiPanelController.DisableButtons();
        }
    }

    void Awake()
    {
        if (instance != null)
        {
            // A second UIManager destroys its own GameObject, leaving the first as the instance.
            Destroy(gameObject);
            return;
        }

        instance = this;
        listener = transform.FindChild("Camera").GetComponent<AudioListener>();
    }

    void Start()
    {
        var list = new List<UIPanelController>(GetComponentsInChildren<UIPanelController>(true));
        // Iterates backwards so RemoveAt does not shift entries still to be checked.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i] is UIOverlayController)
                list.RemoveAt(i);
        }
        panels = list.ToArray();

        foreach (UIPanelController uiPanelController in panels)
        {
            // Each panel is activated first so its Awake runs once, then hideable panels are
            // turned off again; non-hideable panels stay active.
            uiPanelController.gameObject.SetActive(true);

            if (uiPanelController.IsHideable)
                uiPanelController.gameObject.SetActive(false);

            uiPanelController.DisableButtons();
        }

        ChangePanel(firstPanel);
    }

    void OnDestroy()
    {
        // Only the registered instance clears the static; a destroyed duplicate leaves it alone.
        if (Equals(instance))
            instance = null;
    }

    public T Get<T>() where T : UIPanelController
    {
        for (int i = 0; i < panels.Length; i++)
        {
            // Matches the exact runtime type, so a subclass of T is not returned.
            if (panels[i].GetType().Equals(typeof(T)))
                return panels[i] as T;
        }


        return null;
    }

    public void SetListener(bool enabled)
    {
        listener.enabled = enabled;
    }

    IEnumerator CoChangePanel(UIPanelController newPanel)
    {
        // Passing null hides the current panel without setting the flag, so other calls are not
        // blocked.
        isChangingPanel = newPanel != null;

        if (currentPanel != null && currentPanel.IsHideable)
        {
            currentPanel.DisableButtons();
            yield return StartCoroutine(currentPanel.Hide());

            currentPanel.gameObject.SetActive(false);
        }

        // previousPanel is updated even when the current panel is not hideable and stayed visible.
        previousPanel = currentPanel;

        //unload unused assets
        AsyncOperation unloadAsync = Resources.UnloadUnusedAssets();

        // Polls once per frame until the unload finishes before showing the next panel.
        while (!unloadAsync.isDone)
            yield return null;

        if (newPanel != null)
        {
            currentPanel = newPanel;
            newPanel.gameObject.SetActive(true);
            newPanel.Init();
            yield return StartCoroutine(newPanel.Show());

            newPanel.EnableButtons();
        }
        else
            currentPanel = null;

        // The flag is cleared before OnPanelShown so that callback can itself start another
        // ChangePanel.
        isChangingPanel = false;

        if (currentPanel != null)
            currentPanel.OnPanelShown();
    }
}
