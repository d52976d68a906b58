/*
 * Reacts to cutscene callbacks by scaling the fire to a quarter per remaining attempt, tweening
 * each transform with a 0.1-second stagger after the callback delay, then playing a short
 * extinguisher burst. Attempt 0 also starts the end effects and stops the others.
 */
using UnityEngine;
using System.Collections;

public class InteractiveFire : MonoBehaviour 
{
	[SerializeField, Header("Every attempt")] private ParticleSystem extinguisher;
	[SerializeField, Header("Scale Transforms")] private Transform[] transforms = new Transform[4];
	
	[SerializeField, Header("End")] private ParticleSystem[] endEnable = new ParticleSystem[0];
	[SerializeField] private ParticleSystem[] endDisable = new ParticleSystem[0];
	
	private void Call (CutsceneController.Callback callback)
	{
		// Attempt 2 gives scale 0.5; attempt 0 gives scale 0.
		float percentage = callback.attempt / 4f;
		
		GoTweenConfig c = new GoTweenConfig().scale (percentage, false);
		
		// Time-scale independent updates keep the tweens moving even when time scale is 0 or
		// slowed.
		c.setUpdateType (GoUpdateType.TimeScaleIndependentUpdate);
		c.setEaseType (GoEaseType.BackInOut);
		
		for (int i = 0; i < transforms.Length; i++) 
		{
			c.setDelay (i * 0.1f + callback.delay);
			Go.to (transforms[i], 0.5f, c);
		}
		
		StartCoroutine (DoExtinguisher (callback.attempt == 0, callback.delay));
	}
	
	IEnumerator DoExtinguisher (bool isEnd, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		extinguisher.Play ();
		yield return new WaitForSeconds(0.4f);
		
		extinguisher.Stop ();

		if (isEnd)
		{
			for (int i = 0; i < endEnable.Length; i++) 
			{
				endEnable[i].Play ();
			}
			
			for (int i = 0; i < endDisable.Length; i++) 
			{
				endDisable[i].Stop ();
			}
		}
	}
}
