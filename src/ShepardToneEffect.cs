using UnityEngine;
using System.Collections;

// Note: requires AudioSource component
[RequireComponent(typeof(AudioSource))]
public class ShepardToneEffect : MonoBehaviour {
	
	AudioSource source;
	[SerializeField]
	AudioClip clip;
	
	int semitone = 0;
	
	int change = 0;
	
	void Awake () {
		source = audio;
	}
	
	void Update() {
		// Each release of S starts the endless loop over; only one runs at a time.
		if(Input.GetKeyUp(KeyCode.S)) {
			Play();
		}
	}
	
	void Play()
	{
		StopAllCoroutines();
		StartCoroutine(DoPitchChange());
	}
	
	// Returns the pitch level for the final semitone shift
	float GetPitchLevel(int initialSemitone, int semitones){
		// log in base {1.05946} of integer 2 = 12, i.e. a native octave
		// (no alteration of initialSemitone)
		return Mathf.Pow(1.05946f,semitones+initialSemitone);
	}
	
	IEnumerator DoPitchChange()
	{
		while(true)
		{
			semitone++;
			
			// Semitone climbs from change+1 to change+7, then change moves 0, 4, 8, then wraps to
			// 2.
			if(semitone == change + 8)
			{
				change = (change + 4) % 12;
				if(change < 4)
					change += 2;
				semitone = change;
			}
			
			// Pitch is 1.05946 to the power (semitone-6), one step per semitone; semitone 6 gives
			// 1.
			source.pitch = GetPitchLevel(-6, semitone); 
			source.PlayOneShot(clip);
			
			yield return new WaitForSeconds(0.2f);
			
			
		}
	}

}
