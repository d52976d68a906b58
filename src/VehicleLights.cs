/*
 * Blinks a vehicle's lights one at a time, but only in levels listed in enabledInLevels; in any
 * other level all lights stay off. Awake makes that choice once, and Update does the cycling while
 * the lights are active.
 */
using UnityEngine;

public class VehicleLights : MonoBehaviour
{
	[SerializeField] private Light[] lights = new Light[0];
	[SerializeField] private float blinkSpeed = 0.5f;
	[SerializeField] private string[] enabledInLevels = new string[0];

	private bool isActive;

	private void Awake()
	{
		string level = Application.loadedLevelName;
		for (int i = 0; i < enabledInLevels.Length; i++)
		{
			if (enabledInLevels[i].Equals(level))
			{
				EnableLights();
				return;
			}
		}

		DisableLights();
	}
	
	private void Update()
	{
		if (!isActive) return;

		// Lights take turns in order: with blinkSpeed 0.5 and three lights, a time of 2.1 gives
		// 4.2 % 3 = 1.2, so light 1 is on and the others are off.
		int index = Mathf.FloorToInt(Time.time / blinkSpeed % lights.Length);

		for (int i = 0; i < lights.Length; i++)
		{
			lights[i].enabled = i == index;
		}
	}

	public void EnableLights()
	{
		SetLights(true);
	}

	public void DisableLights()
	{
		SetLights(false);
	}

	private void SetLights(bool isActive)
	{
		this.isActive = isActive;

		for (int i = 0; i < lights.Length; i++)
		{
			// Turning the lights on lights only the first one, and Update takes over the cycling
			// from the next frame.
			lights[i].enabled = isActive && i == 0;
		}
	}
}
