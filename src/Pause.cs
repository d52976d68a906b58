using UnityEngine;

/// <summary>
/// Pauses gameplay by stopping scaled time; tweens and waits in unscaled time go on.
/// </summary>
public static class Pause
{
	/// <summary>
	/// Stops scaled time when pause is true; false leaves time as it is.
	/// </summary>
	public static void DoPause(bool pause)
	{
		if (pause)
		{
			Time.timeScale = 0;
		}
	}

	public static void Unpause()
	{
		Time.timeScale = 1;
	}
}
