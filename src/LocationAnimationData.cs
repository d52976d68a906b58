/*
 * Plays the configured clip on a target Animation and raises OnAnimationComplete once the target
 * stops playing, which a per-frame coroutine detects.
 */
using UnityEngine;
using System.Collections;

public class LocationAnimationData : MonoBehaviour {

	public delegate void EventHandler();

	[SerializeField] AnimationClip clip;
	[SerializeField] Animation target;

	public event EventHandler OnAnimationComplete;

	public bool IsPlaying { get { return target.isPlaying; } }

	public void Play() {
		SetClip();
		target.Play();
		// The coroutine is started by name so that Stop can cancel it by name.
		StartCoroutine("CoCheckForFinished");
	}

	public void Stop() {
		target.Stop();
		StopCoroutine("CoCheckForFinished");
	}

	IEnumerator CoCheckForFinished() {
		while (true) {
			// The check is made every frame and fires whenever the target stops, whether the clip
			// reached its end or was stopped elsewhere.
			if (!target.isPlaying) {
				break;
			}

			yield return null;
		}

		if (OnAnimationComplete != null) {
			OnAnimationComplete();
		}

	}

	void SetClip() {
		if (target.clip != clip) {
			target.clip = clip;
		}

	}
}
