/*
 * Pooled unlock burst that emits 200 particles and returns to the pool once the system's duration
 * elapses.
 */
using UnityEngine;

public class UnlockVehicleParticleController : Poolable
{
		public void Init ()
		{
				particleSystem.Emit (200);
				Invoke ("Kill", particleSystem.duration);
		}

		void Kill ()
		{
				ReturnToPool ();
		}

		public override void ResetPoolable ()
		{
				particleSystem.Clear ();
		}
}
