// Stand-in for the NGUI UI framework, written from the calls the game makes: widgets that hold
// their colour, text and uv rect; a slider whose value stays within 0..1; UICamera's touches, which
// the host sets when it presses a UI object; panels, scroll views, anchors and the root as holders.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of the drawn widgets: colour and alpha.</summary>
public class UIWidget : MonoBehaviour
{
	public Color color { get; set; } = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget
{
	public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
}

public class UILabel : UIWidget
{
	public string text { get; set; } = string.Empty;
}

public class UISlider : MonoBehaviour
{
	float current;

	/// <summary>Kept within 0..1.</summary>
	public float value
	{
		get { return current; }
		set { current = Mathf.Clamp01(value); }
	}

	/// <summary>The older name of value.</summary>
	public float sliderValue
	{
		get { return value; }
		set { this.value = value; }
	}

	/// <summary>While set, the player's touches leave the value alone.</summary>
	public bool ignoreInput;

	void OnPress(bool isPressed) { }
}

/// <summary>Keeps the touches on UI objects; the host presses and moves them.</summary>
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public GameObject dragged;
	}

	static readonly Dictionary<int, MouseOrTouch> touches = new Dictionary<int, MouseOrTouch>();

	static UICamera()
	{
		EngineHost.Resetting += touches.Clear;
	}

	public static int currentTouchID = -100;
	public static MouseOrTouch currentTouch;

	/// <summary>The touch with that ID, made when there is none yet.</summary>
	public static MouseOrTouch GetTouch(int id)
	{
		MouseOrTouch touch;
		if (!touches.TryGetValue(id, out touch)) touches[id] = touch = new MouseOrTouch();
		return touch;
	}

	public static void RemoveTouch(int id) { touches.Remove(id); }

	/// <summary>Every touch now drags that object (none: nothing).</summary>
	public static void SetDragOnAll(GameObject go)
	{
		foreach (MouseOrTouch touch in touches.Values) touch.dragged = go;
	}
}

public class UIPanel : MonoBehaviour
{
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;
}

public class UIScrollView : MonoBehaviour { }

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
	public Vector2 pixelOffset;
}

public class UIRoot : MonoBehaviour { }
