/*
 * Wraps one AudioSource as a reusable voice. Play loads a clip, pitch, loop flag and volume from a
 * SoundEffectData and starts it, and the stop methods end the sound at once or fade it. ID and
 * CantBeStopped describe the last Play call and stay set after the sound ends.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundEffectController : MonoBehaviour 
{
	#region Veriables

	private SoundEffectData soundEffectData;
    private AudioSource audioSource;

	#endregion

	#region Properties

	public bool IsPlaying
	{
		get
		{
			return audioSource.isPlaying;
		}
	}

	public bool IsLooping
	{
		get 
		{
			return IsPlaying && audioSource.loop;
		}
	}

	public bool CantBeStopped{ get; private set; }

	public SoundEffectID ID
	{
		get
		{
			return soundEffectData != null ? soundEffectData.ID : SoundEffectID.None;
		}
	}

    #endregion

    #region Monobehaviour

    private void Awake()
	{
		audioSource = GetComponent<AudioSource>();
		audioSource.playOnAwake = false;
	}

    #endregion

    #region Commands

	public void Play(SoundEffectData soundEffectData, int clipIndex, bool cantBeStopped = false)
	{
		CantBeStopped = cantBeStopped;
		this.soundEffectData = soundEffectData;

		// A clipIndex of -1 picks a random clip.
		if(clipIndex == -1)
		{
			audioSource.clip = soundEffectData.GetClip();
		}
		else
		{
			audioSource.clip = soundEffectData.GetClip(clipIndex);
		}
		
		// The data and stop flag are already recorded here, so a missing clip still changes ID
		// without playing anything.
		if(audioSource.clip == null)
		{
			return;
		}

		audioSource.pitch = soundEffectData.GetPitch();
		audioSource.loop = soundEffectData.IsLoop;
		audioSource.volume = soundEffectData.Volume;
        
		audioSource.Play();
	}

	public void Stop(bool fadeDown)
	{   
		if(fadeDown)
		{
			// The fade only lowers the volume and leaves the source playing. The next Play
			// restores the volume from its data.
			Go.to(audioSource, 0.25f, new GoTweenConfig().floatProp("volume", 0));
		}
		else
		{
			Stop();
		}
	}

	public void Stop()
	{
		audioSource.Stop();
	}

	public	void Mute(bool mute)
	{
		audioSource.mute = mute;
	}

	#endregion
}
