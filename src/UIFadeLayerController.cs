/*
 * Fades a full-screen texture to a colour, keeping the texture enabled only while it has some
 * alpha. Awake starts it at opaque white, so the scene begins covered until something fades it
 * out.
 */
using UnityEngine;

public class UIFadeLayerController : Singleton<UIFadeLayerController>
{
    [SerializeField] UITexture fadeTexture;

	void Awake()
    {
        SetFade(Color.white);
    }

    public void SetFade(Color color)
    {
        fadeTexture.color = color;
        fadeTexture.enabled = fadeTexture.alpha > 0;
    }
    
    public void Fade(Color color, float duration)
    {
        // The texture is enabled before the tween so a fade up from zero alpha can be seen;
        // OnFadeComplete turns it off again only if the fade ended fully transparent.
        fadeTexture.enabled = true;
        Go.killAllTweensWithTarget(fadeTexture);
        Go.to(fadeTexture, duration, new GoTweenConfig().colorProp("color", color).onComplete(OnFadeComplete));
    }
    
    void OnFadeComplete(AbstractGoTween abstractGoTween)
    {
        if(fadeTexture.alpha == 0)
            fadeTexture.enabled = false;
    }
}
