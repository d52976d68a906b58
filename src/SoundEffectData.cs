/*
 * Describes one sound effect: its clips, loop flag, volume and how repeated plays change pitch.
 * Normal pitch rises with quick repeats and resets after a pause. Shepard pitch steps through a
 * repeating semitone pattern.
 */
using UnityEngine;

public class SoundEffectData : MonoBehaviour 
{
    #region Public Enums

    public enum PitchType : byte
    {
        Normal,
        Shepard
    }

    #endregion

    #region Variables

    [SerializeField]
	private SoundEffectID id;

	[SerializeField]
	private bool isPitch;
	
	[SerializeField]
	private bool isLoop;

	[SerializeField]
	private AudioClip[] clips;

	[SerializeField]
	private PitchType pitchType;

	[SerializeField]
	private int shepardInitialPitch;
	private float currentPitch;
	private float lastPitchTime;
	private int semitone;
	private int change;

	[SerializeField]
	private float volume = 1;
	
	private int lastClipIndexAsked = -1;

    #endregion

    #region Properties

    public SoundEffectID ID
    {
        get
        {
	        return id;
        }
    }

    public bool IsLoop
    {
        get
        {
	        return isLoop;
        }
    }

    public float Volume
    {
        get
        {
	        return volume;
        }
    }

    #endregion

    #region Commands

    public AudioClip GetClip(int clipIndex)
    {
	    if(lastClipIndexAsked != clipIndex)
	    {
		    currentPitch = 1;
	    }

    	// Asking for a different index resets the rising pitch. An index out of range is clamped,
    	// so 7 with three clips gives clip 2.
    	lastClipIndexAsked = clipIndex = Mathf.Clamp(clipIndex, 0, clips.Length - 1);

	    if(clips.Length == 0)
	    {
		    return null;
	    }

	    return clips[clipIndex];
    }

    public AudioClip GetClip()
    {
	    if(clips.Length == 0)
	    {
		    return null;
	    }
	    
        return clips[Random.Range(0, clips.Length)];
    }

	public float GetPitch()
	{
		if(!isPitch)
		{
			return 1;
		}
		else if(pitchType == PitchType.Shepard)
		{
			return GetShepardPitch();
		}
		else
		{
			return GetNormalPitch();
		}
	}

	private float GetNormalPitch()
	{
		// Calls more than 0.25 s apart restart at 1. Quicker calls return 1, 1.005, 1.01 and so
		// on, reaching the 1.5 cap after 100 calls.
		if(Time.realtimeSinceStartup - lastPitchTime > 0.25f)
		{
			currentPitch = 1;
		}

		var value = currentPitch;
		
		currentPitch += 0.005f;

		if(currentPitch > 1.5f)
		{
			currentPitch = 1.5f;
		}
		
		lastPitchTime = Time.realtimeSinceStartup;

		return value;
	}
	
	private float GetShepardPitch()
	{
        semitone++;

        // Successive calls return 1 to 7, then 4 to 11, 8 to 15, 2 to 9, 6 to 13 and 10 to 17, and
        // the pattern then repeats from 4, while change cycles through 4, 8, 2, 6 and 10.
        if (semitone == change + 8)
        {
            change = (change + 4) % 12;

            if (change < 4)
            {
                change += 2;
            }

            semitone = change;
        }

        // 1.05946 to the twelfth power is about 2, so twelve semitone steps double the pitch.
        return Mathf.Pow(1.05946f, shepardInitialPitch + semitone);
    }

    #endregion
}
