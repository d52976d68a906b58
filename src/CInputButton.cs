using System;
using UnityEngine;

/// <summary>
/// A button that raises onClick when the UI clicks it.
/// </summary>
public class CInputButton : MonoBehaviour
{
	public event Action onClick;

	private void OnClick()
	{
		if (onClick != null)
		{
			onClick();
		}
	}
}
