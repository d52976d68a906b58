/*
 * Pooled coin burst that emits 15 particles and returns to its pool after one second.
 */
using UnityEngine;

public class CoinParticleController : Poolable
{
		public void Init ()
		{
				particleSystem.Emit (15);
				Invoke ("Kill", 1f);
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
