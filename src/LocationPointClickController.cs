/*
 * On a click, plays one of its animation clips using one of three modes: play once, cycle in
 * order, or pick at random.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider), typeof(Animation))]
public class LocationPointClickController : MonoBehaviour {

	public enum PointClickType {
		Once,
		InOrder,
		Random
	}

	[SerializeField] PointClickType type;

	[SerializeField] AnimationClip[] animationClips;

	[SerializeField] AudioClip[] audioClips;

	int index;

	public void Activate(){

		// An index of -1 marks a Once controller that has already played; an empty clip list is
		// also ignored.
		if (index < 0 || animationClips.Length == 0) {
			return;
		}

		switch (type){

			case PointClickType.Once:
				ActivateAnimationAndAudio();
				// Once plays clip 0, since index starts at 0, and then blocks every later click.
				index = -1; // Deactivate the click action
			break;

			case PointClickType.InOrder:
				ActivateAnimationAndAudio();
				// InOrder with three clips plays 0, 1, 2, then 0 again.
				index++;
				if(index >= animationClips.Length) {
					index = 0;
				}
			break;

			case PointClickType.Random:
				// The maximum of Range is exclusive for ints, so any valid clip index can be
				// picked.
				index = Random.Range(0, animationClips.Length);
				ActivateAnimationAndAudio();
			break;

		}

	}

	void Awake() {
		if (animationClips.Length == 0) {
			Debug.LogError("No animations assigned to Point and Click controller: " + gameObject.name);
		}

	}

	void OnClick() {
		Activate();
	}

	void ActivateAnimationAndAudio() {

		animation.clip = animationClips[index];
		animation.Play();


		// Only indexes that also have an audio clip reach the warning.
		if (index < audioClips.Length) {
			Debug.LogWarning("Cannot play audioclip: " + audioClips[index].name + "SoundManager not implemented yet.");
		}
	}
}
