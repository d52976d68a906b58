/*
 * Base for an activity that starts on Activate and raises OnActivityEnded when it finishes.
 */
using UnityEngine;

public abstract class LocationActivityController : MonoBehaviour {

	public virtual event EventHandler OnActivityEnded;
	public delegate void EventHandler();

	public abstract void Activate();

}
