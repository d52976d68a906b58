/*
 * Holds a music volume that other scripts read through the first instance to wake.
 */
using UnityEngine;

public class AudioLevels : MonoBehaviour
{
	// Singleton
	public static AudioLevels instance { get; private set; }

	public float musicVolume;

	private void Awake()
	{
		if (instance == null)
			instance = this;
	}
}
