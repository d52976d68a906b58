/*
 * Base for one step in a location's action sequence; subclasses implement Activate and raise
 * OnActionComplete.
 */
using UnityEngine;
using System.Collections;

public abstract class LocationActionData : MonoBehaviour {

	[SerializeField] protected float timeToNextAction;

	public virtual event EventHandler OnActionComplete;
	public delegate void EventHandler();

	public abstract void Activate();
	
	public virtual IEnumerator CoLoad() {
		// By default no preloading is done, so the step activates in the same frame.
		yield break;
	}
}
