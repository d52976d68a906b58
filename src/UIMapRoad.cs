using UnityEngine;

/// <summary>
/// A road between two map destinations; its sprite shows only once the road is enabled.
/// </summary>
public class UIMapRoad : MonoBehaviour
{
	public bool IsEnabled { get; private set; }

	/// <summary>
	/// isButtonShown tells whether the destination's button is drawn; the road is drawn by its own
	/// state either way.
	/// </summary>
	public void SetEnabled(bool isEnabled, bool isButtonShown)
	{
		IsEnabled = isEnabled;
		GetComponent<UISprite>().enabled = isEnabled;
	}
}
