/*
 * Base for UI panels driven by UIManager. Show and Hide are coroutines that finish at once unless
 * overridden, and DisableButtons and EnableButtons switch every child collider so a panel can be
 * made unclickable during transitions.
 */
using UnityEngine;
using System.Collections;

public abstract class UIPanelController : MonoBehaviour 
{
    public virtual bool IsHideable
    {
        // When false, UIManager leaves the panel active at startup and neither hides nor
        // deactivates it on a panel change.
        get { return true; }
    }

    public abstract void Init();

    public virtual IEnumerator Show()
    {
        yield break;
    }

    public virtual IEnumerator Hide()
    {
        yield break;
    }

    public virtual void OnPanelShown() {}

    public void DisableButtons()
    {
        ToggleColliders(false);
    }
    
    public void EnableButtons()
    {
        ToggleColliders(true);
    }

    protected virtual void ToggleColliders(bool enable)
    {
        // The true argument includes colliders on inactive children, so they keep the setting once
        // activated.
        Collider[] colliders = GetComponentsInChildren<Collider>(true);
        foreach(Collider collider in colliders)
            collider.enabled = enable;
    }
}
