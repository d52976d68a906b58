/*
 * Pooled burst effect: Init restores the rotation saved in Awake, emits 60 particles, and returns
 * to the pool two seconds later.
 */
using UnityEngine;

public class AssembleEffectController : Poolable {

	private Quaternion defaultRotation;
	
	public void Init()
	{
		transform.localRotation = defaultRotation;

		particleSystem.Emit (60);
		Invoke ("Kill", 2f);
	}

	void Awake()
	{
		defaultRotation = transform.localRotation;
	}

	void Kill()
	{
		ReturnToPool ();
	}

	public override void ResetPoolable ()
	{
		particleSystem.Clear ();
	}
}
