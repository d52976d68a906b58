using UnityEngine;

public class UIColorOverlayController : Singleton<UIColorOverlayController>
{
	UITexture texture;
	
	void Awake()
	{
		texture = GetComponentInChildren<UITexture>();
	}
	
	public void Fade(Color color, float fadeTime)
	{
		// Asking for the current colour does nothing, and a tween already running is left alone.
		if (color == texture.color)
			return;
		
		// A zero fade time stops any running fade and sets the colour at once, with no tween.
		if (fadeTime == 0)
		{
			Go.killAllTweensWithTarget(texture);
			SetColor(color);
			return;
		}

		Go.killAllTweensWithTarget(texture);
		// Turned on before tweening so the fade is visible, and turned off only if it ends fully
		// clear.
		texture.enabled = true;

		Go.to(texture, fadeTime, new GoTweenConfig().colorProp("color", color).setEaseType(GoEaseType.Linear).onComplete(OnFadeComplete));
	}
	
	public void SetColor(Color color)
	{
		texture.color = color;
		texture.enabled = texture.alpha > 0;
	}
	
	void OnFadeComplete(AbstractGoTween abstractGoTween)
	{
		if (texture.alpha == 0)
			texture.enabled = false;
	}
}
