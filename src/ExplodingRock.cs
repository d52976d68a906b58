/*
 * On start, pushes every listed rigidbody outward with one impulse explosion from this object's
 * position, using an upwards modifier of 2.
 */
using UnityEngine;

public class ExplodingRock : MonoBehaviour
{
		public Rigidbody[] parts;
		public float force;
		public float radius;

		// Use this for initialization
		void Start ()
		{
				Detonate ();
		}

		void Detonate ()
		{
				for (int i = 0; i < parts.Length; i++) {
						parts [i].AddExplosionForce (force, transform.position, radius, 2f, ForceMode.Impulse);
				}
		}

}
