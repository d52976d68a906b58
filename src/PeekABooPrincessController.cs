/*
 * Makes the target appear by tweening its scale to one over 0.1 seconds with an exponential
 * ease-out.
 */
using UnityEngine;

public class PeekABooPrincessController : MonoBehaviour {

	#pragma warning disable

	[SerializeField] Transform target;

	#pragma warning restore

	public void Appear() {
		Go.to(target, 0.1f, new GoTweenConfig().scale(Vector3.one).setEaseType(GoEaseType.ExpoOut));

	}

}
