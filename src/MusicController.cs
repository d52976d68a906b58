/*
 * Cross-fades game music: PlayMusic targets the serialized in-game source and StopMusic targets
 * silence, and both restart one coroutine that fades out and stops the current source, then starts
 * the target at zero volume and tweens it to full. A new request stops any running change first,
 * so the fade-out resumes from whatever volume it had reached.
 */
using UnityEngine;
using System.Collections.Generic;
public class MusicController : Singleton<MusicController>
{
    public enum MusicID
    {
        None = 0,
        InGame = 1,
        Menu = 2,
        ButterflyHeaven = 3,
        PostGame = 4,
    }
	
	[SerializeField]
	AudioSource audioInGame;
	
	AudioSource currentAudioSource;
	AudioSource newAudioSource;
	
	bool isChangingMusic = false;
	
	float fadeOutTime = 0.5f;
	float fadeInTime = 0.5f;
	
    public void PlayMusic() {
		newAudioSource = audioInGame;
		
		// Returns early when the in-game source is already the current one.
		if (newAudioSource == currentAudioSource)
			return;
		
		if (isChangingMusic) {
			StopCoroutine ("CoChangeMusic");
		}
		StartCoroutine ("CoChangeMusic");
    }
	
	public void StopMusic() {
		newAudioSource = null;
		
		if (isChangingMusic) {
			StopCoroutine ("CoChangeMusic");
		}
		StartCoroutine ("CoChangeMusic");
	}

	System.Collections.IEnumerator CoChangeMusic() {
		isChangingMusic = true;
		
		if (currentAudioSource != null) {
			
			Go.to(currentAudioSource, this.fadeOutTime, new GoTweenConfig().floatProp("volume", 0, false));
			yield return new WaitForSeconds(this.fadeOutTime);
			currentAudioSource.Stop();
			currentAudioSource = null;
		}
		
		if (newAudioSource != null) {
			
			newAudioSource.volume = 0;
			newAudioSource.Play();
			Go.to(newAudioSource, this.fadeInTime, new GoTweenConfig().floatProp("volume", 1, false));
			
			currentAudioSource = newAudioSource;
		}
		
		isChangingMusic = false;
	}
}
