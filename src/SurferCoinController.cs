/*
 * Coin on a surfer track that moves toward the player each physics step at the track controller's
 * speed. Set must be called first, since FixedUpdate does nothing while the controller is null.
 * Only colliders whose parent has a SurferController above it can collect the coin. Kill also
 * hides the shadow and disables the collider.
 */
using UnityEngine;

public class SurferCoinController : CoinController
{
	//====================
	// MEMBERS
	//====================
	private SurferTrackController controller;

	[SerializeField]
	private Renderer shadowRenderer;
	private Vector3 startPosition = Vector3.zero;

	//====================
	// PUBLIC METHODS
	//====================
	public void Set(SurferTrackController controller)
	{
		this.controller       = controller;
		startPosition         = transform.position;
	}

	//====================
	// PRIVATE METHODS
	//====================
	protected override void FixedUpdate()
	{
		if ( controller            == null
			 || SurferSceneController.Instance.IsPaused
			 || isHit )
		{
			return;
		}
		Vector3 position      = transform.position;
		// t = (coin z - controller z + 8) * 0.025, clamped by Lerp: a coin 32 or more units ahead
		// sits at height 1, one 12 ahead is halfway, and one 8 behind is back at its start height.
		position.y            = Mathf.Lerp(startPosition.y,
										   1f,
										   (transform.position.z - controller.transform.position.z + 8) * 0.025f);

		rigidbody.MovePosition(position + new Vector3(0, 0, -controller.Speed * Time.fixedDeltaTime));
	}

	protected override bool IsValidCollision(Collider collider)
	{
		return (collider.gameObject.transform.parent).GetComponentInParent<SurferController>() != null;
	}

	protected override void Kill()
	{
		// Explode and show +1
		FlyingCoinManager.Instance.Collect(1,
										   transform.position,
										   Camera.main,
										   false);

		// Hide renderers and disable the collider
		shadowRenderer.enabled = coinRenderer.enabled = collider.enabled = false;
	}
}
