/*
 * Switches the hose particle system's emission on for Shoot and off for Stop.
 */
using UnityEngine;

public class FireHose : MonoBehaviour
{
	[SerializeField] private ParticleSystem system;
	
	public void Shoot (Vector3 target)
	{
		system.enableEmission = true;
	}
	
	public void Stop ()
	{
		system.enableEmission = false;
	}
}
