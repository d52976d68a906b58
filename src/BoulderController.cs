/*
 * Counts hard physics hits on a boulder and breaks it after a configured number of them. Each hit
 * that counts spawns a pooled star effect at the contact point, shakes the camera, moves to the
 * next damage texture, plays a sound, awards coins and cheers. The final hit also hides the
 * graphics, plays crash particles and ends the linked sliding activity.
 */
using UnityEngine;

public class BoulderController : MonoBehaviour {

	[SerializeField] LocationSlidingController slidingController;
	[SerializeField] GameObjectPoolController starPool;
	[SerializeField] ParticleSystem crashParticles;


	[SerializeField]
	 int health; 
	/// <summary>
	/// Number of hits that counted so far; once it reaches health, every later collision is
	/// ignored.
	/// </summary>
	int hits; 

	public GameObject graphics;

	public Texture2D[] tex;

	float lastHitTime = 0;


    void OnCollisionEnter(Collision collision) {

		if (hits >= health) {
			return;
		}

		// A hit counts only if more than half a second has passed since the last counted hit and
		// the relative speed is above 16.
		if (lastHitTime + 0.5f < Time.time) {
			if (collision.relativeVelocity.magnitude > 16){
				
				Vector3 origin = collision.contacts [0].point; // tie to collision point
	            
				AssembleEffectController assembleEffect = starPool.GetPoolable() as AssembleEffectController;
				assembleEffect.transform.position = origin;
	            
				assembleEffect.Init ();
	            
	            // shake the camera
	            Go.to (CameraController.Instance.transform, 0.8f, new GoTweenConfig().shake (Vector3.one * 0.2f));
	            
	            // hit
	            hits ++;
				// The texture index is the hit count, so with three textures and a health of 5,
				// hits 3 and 4 keep showing tex[2].
				if (hits < tex.Length) {
					graphics.renderer.material.mainTexture = tex[hits];
				}

	            lastHitTime = Time.time;

				SoundEffectManager.Instance.PlaySoundEffect(SoundEffectID.WreckingBallSmash);

				if (hits >= health) {
					// destroyed
					graphics.renderer.enabled = false;
					
					crashParticles.Play();
					
					// Ending the sliding activity stops its update loop, clears its panel and
					// raises its OnActivityEnded.
					slidingController.EndActivity();

					SoundEffectManager.Instance.PlaySoundEffect(SoundEffectID.WreckingBallDestroy);

					SoundEffectManager.Instance.PlaySoundEffect(SoundEffectID.Yay);

					// coins
					FlyingCoinManager.Instance.Collect(20, transform.position, CameraController.Instance.camera, 1f, 6f, true);

					
				} else {
					// coins
					FlyingCoinManager.Instance.Collect(5, origin, CameraController.Instance.camera, .5f, 3f, true);	

				}

				CheerController.instance.Cheer(0.15f);
	            
			}
		}
    }
}
