/*
 * Plays sound effects through a fixed pool of voices created in Awake as child objects. A request
 * takes the next free voice in round-robin order, looks up the effect data by ID among the child
 * SoundEffectData components, and starts it. Stop calls match voices by the ID of their last sound
 * and skip any voice started as unstoppable. Muting is applied to the whole pool.
 */
using UnityEngine;

public class SoundEffectManager : Singleton<SoundEffectManager> 
{
	#region Variables

	[SerializeField]
	private int numAudioSources;

	private SoundEffectData[] soundEffectDataArray;
	private SoundEffectController[] soundEffects;
	
    private int currentSoundEffectControllerIndex;

	#endregion 

	#region MonoBehaviour

	private void Awake()
	{
		// Passing true includes inactive children, so data on disabled objects is still found.
		soundEffectDataArray = GetComponentsInChildren<SoundEffectData>(true);
        
		soundEffects = new SoundEffectController[numAudioSources];
		
		for(int i = 0; i < numAudioSources; i++)
        {
            soundEffects[i] = InstantiateSoundEffectController(i);
        }
    }

    #endregion

    #region Commands

    public SoundEffectController PlaySoundEffect(SoundEffectID soundEffectID, bool cantBeStopped = false)
    {
	    return PlaySoundEffect(soundEffectID, -1, cantBeStopped);
    }


    /// <summary>
    /// A voice is taken even when no data matches the ID, and it is then returned untouched. A
    /// clipIndex of -1 asks for a random clip.
    /// </summary>
    public SoundEffectController PlaySoundEffect(SoundEffectID soundEffectID, int clipIndex, bool cantBeStopped = false)
    {   
	    var controller = GetNextSoundEffectController();
	    var data = GetSoundEffectData(soundEffectID);
	    
	    if(data != null)
	    {
            
		    controller.Play(data, clipIndex, cantBeStopped);
	    }

	    return controller;
    }
    
    public void StopSoundEffect(SoundEffectID soundEffectID)
    {
	    for(int i=0; i<soundEffects.Length; i++)
	    {
		    var soundEffectController = soundEffects[i];
		    
		    // A voice keeps its ID after its sound ends, so finished voices can match too.
		    // Stopping a voice that has already ended changes nothing audible.
		    if(soundEffectController.ID == soundEffectID && soundEffectController.CantBeStopped == false)
		    {
			    soundEffectController.Stop();
		    }
	    }
    }

    public void StopSoundEffect(SoundEffectID soundEffectID, bool fadeDown)
    {
	    for(int i=0; i<soundEffects.Length; i++)
	    {
		    var soundEffectController = soundEffects[i];
		    
		    if(soundEffectController.ID == soundEffectID && soundEffectController.CantBeStopped == false)
		    {
			    if(fadeDown)
			    {
				    soundEffectController.Stop(true);
			    }
			    else
			    {
				    soundEffectController.Stop();
			    }
		    }
	    }
    }

    /// <summary>
    /// Passing false stops every voice at once, as the overload with no arguments does.
    /// </summary>
    public void StopAllSoundEffects(bool fadeDown)
    {
    	if(fadeDown == false)
    	{
    		StopAllSoundEffects();
    		return;
    	}

	    for(int i=0; i<soundEffects.Length; i++)
	    {
		    var soundEffectController = soundEffects[i];

		    if(soundEffectController.CantBeStopped == false)
		    {
				soundEffectController.Stop(true);
		    }
	    }
    }

    public void StopAllSoundEffects()
    {
	    for(int i=0; i<soundEffects.Length; i++)
	    {
		    var soundEffectController = soundEffects[i];
		    
		    if(soundEffectController.CantBeStopped == false)
		    {
			    soundEffectController.Stop();
		    }
	    }
    }

    private SoundEffectController InstantiateSoundEffectController(int index)
    {
	    var go = new GameObject("SoundFX Audio Source " + index);
	    go.transform.parent = transform;

        return go.AddComponent<SoundEffectController>();
    }

    private SoundEffectController GetNextSoundEffectController()
    {
	    SoundEffectController soundEffectController = null;
	    
	    // The search checks at most one full lap from the saved index and stops at the first voice
	    // that is not playing. If all voices are busy, it returns the last one checked, which cuts
	    // that sound off. Example with three voices and index 1: voice 1 is busy and voice 2 is
	    // free, so voice 2 is returned and the index wraps to 0. With no voices configured, the
	    // loop never runs and null is returned.
	    for(int i = numAudioSources; i > 0 && (soundEffectController == null || soundEffectController.IsPlaying); i--)
        {
	        soundEffectController = soundEffects[currentSoundEffectControllerIndex];

	        currentSoundEffectControllerIndex++;

	        if(currentSoundEffectControllerIndex >= soundEffects.Length)
	        {
		        currentSoundEffectControllerIndex = 0;
	        }
        }

        return soundEffectController;
    }

    private SoundEffectData GetSoundEffectData(SoundEffectID soundEffectID)
    {
	    for(int i = 0; i < soundEffectDataArray.Length; i++)
	    {
		    // The first data with a matching ID wins, so duplicate IDs shadow later ones.
		    if(soundEffectDataArray[i].ID == soundEffectID)
		    {
			    return soundEffectDataArray[i];
		    }
	    }

	    return null;
    }

    #endregion

    #region Callbacks

    private void OnGameInit()
    {
	    StopAllSoundEffects();
    }

    private void OnSoundEffectsChanged(bool newValue)
    {
        for(int i=0; i<soundEffects.Length; i++)
	    {
			// A false value mutes and a true value unmutes every voice, including ones marked
			// CantBeStopped.
			soundEffects[i].Mute(!newValue);
	    }
    }

    #endregion
}
