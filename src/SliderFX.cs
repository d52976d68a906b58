/*
 * Drives a slider's sounds: a looping source faded up and down with tweens, a snap-back sound with
 * an optional delayed follow-up, and a success sound. Each SlideDownFX call advances one shared
 * index into the clip arrays, so later snap-backs use later clips.
 */
using System.Xml.Serialization;
using UnityEngine;

public class SliderFX : MonoBehaviour {

	[SerializeField]
	private AudioClip[] loopSounds = new AudioClip[0];

	[SerializeField]
	private AudioClip[] snapSounds = new AudioClip[0];

	[SerializeField]
	private AudioClip[] semisuccessSounds = new AudioClip[0];

	[SerializeField]
	private float[] semisuccessSoundsDelay = new float[0];

	[Header("Loop")]
	[SerializeField]
	private AudioSource loop;

	[Header("Snap Back")]
	[SerializeField]
	private AudioSource snapBack;

	[Header("Semi-success")]
	[SerializeField]
	private bool isSemisuccessEnabled;

	[SerializeField]
	private AudioSource semisuccess;

    [Header("Success")]
	[SerializeField]
	private AudioSource success;

	private GoTweenConfig fadeDown;
	private GoTweenConfig fadeUp;
	private int currentSnapBack;

    #region Properties

    public float LoopVolume
    {
	    get
	    {
		    return loop.volume;
	    }

		set
		{
			loop.volume = value;
		}
    }

    #endregion

    #region Monobehaviour

	private void Start () 
	{
		fadeDown = new GoTweenConfig ().floatProp("volume", 0, false);
		fadeUp = new GoTweenConfig ().floatProp("volume", 1, false);
	}

	#endregion

	/// <summary>
	/// This judges by volume rather than playback, so a loop faded to near zero counts as stopped.
	/// </summary>
	public bool IsLoopPlaying()
	{
		return loop.volume >= 0.01f;
	}

	public void Stop()
	{
		Go.to(loop, 0.2f, fadeDown);
		success.Play();
	}

	public void SlideDownFX()
	{   
        Go.to(loop, 0.2f, fadeDown);

		// snapSounds and loopSounds need an entry for every call made. semisuccessSoundsDelay
		// needs at least as many entries as semisuccessSounds.
		snapBack.clip = snapSounds[currentSnapBack];
        snapBack.Play();

        if (isSemisuccessEnabled && currentSnapBack < semisuccessSounds.Length)
        {
            semisuccess.clip = semisuccessSounds[currentSnapBack];
            semisuccess.PlayDelayed(semisuccessSoundsDelay[currentSnapBack]);
        }

        // The new loop clip starts under the fade-down begun above, so it stays quiet until
        // StartLoop fades it up.
        loop.clip = loopSounds[currentSnapBack];
        loop.Play();

		currentSnapBack++;
	}

	public void StartLoop()
	{   
		Go.to(loop, 0.2f, fadeUp);
	}
}
