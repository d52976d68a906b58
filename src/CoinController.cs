/*
 * Pickup coin. When a valid collider enters its trigger, it plays a sound and a quick-spin
 * animation and tweens its rigidbody up by offset over 0.25 s. After the same 0.25 s it calls
 * Kill, which sends a +1 to the flying-coin collector and hides the renderer. isHit blocks repeat
 * pickups. Subclasses override FixedUpdate, IsValidCollision and Kill to change movement, who may
 * collect the coin and what gets hidden.
 */
using UnityEngine;

public class CoinController : MonoBehaviour
{
	[SerializeField]
	[Header("Particles")]
	private bool isParticlesEnabled = true;
	[SerializeField]
	private CoinParticleController coinParticlePrefab;

	[SerializeField]
	private Vector3 offset           = new Vector3(0, 5, 0);

	[SerializeField]
	protected Renderer coinRenderer;
	protected bool isHit             = false;

	private void Awake()
	{
		// Randomize start for spin
		animation["coin_spin"].time = Random.Range(0, animation["coin_spin"].length);
	}

	protected virtual void FixedUpdate()
	{
		
	}

	private void OnTriggerEnter( Collider collider )
	{
		// Already hit
		if ( isHit )
		{
			return;
		}

		if ( IsValidCollision(collider) )
		{
			// Play sound
			SoundEffectManager.Instance.PlaySoundEffect(SoundEffectID.CoinPickup);

			// Show spin
			animation.Play("coin_quick_spin");
			// Set right after the checks pass, so trigger entries during the pop tween and the
			// Kill delay return early.
			isHit             = true;

			// Pop up the coin to provide more contrast on the background
			Go.to(rigidbody,
				  0.25f,
				  new GoTweenConfig().vector3Prop("position",
												  rigidbody.position + offset,
												  false)
								     .setEaseType(GoEaseType.BackOut));

			// Show +1 and shrink to nothing
			Invoke("Kill", 0.25f);

			// Spawn particle explosion
			if (isParticlesEnabled && PoolManager.Instance != null)
			{
				// The particle effect comes from the pool, is placed at the same offset the coin
				// pops to, and is started with Init.
				CoinParticleController coinParticles = PoolManager.Instance.GetPoolable<CoinParticleController>();
				coinParticles.transform.position     = transform.position + offset;
				coinParticles.Init();
			}
		}
	}

	protected virtual bool IsValidCollision(Collider collider)
	{
		return collider.gameObject.GetComponent<LSVehicleController>() != null;
	}

	protected virtual void Kill()
	{
		// Explode and show +1
		FlyingCoinManager.Instance.Collect(1,
										   transform.position,
										   LSCameraController.Instance.DrivingCamera,
										   false);

		// Hide renderer
		coinRenderer.enabled = false;
	}
}
