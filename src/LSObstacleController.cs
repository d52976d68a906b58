/*
 * Makes an obstacle burst apart on the first trigger entry. Its child rigidbodies are released and
 * pushed, the camera shakes, a sound plays, and the object destroys itself ten seconds later.
 */
using UnityEngine;

public class LSObstacleController : MonoBehaviour {
	private Rigidbody[] rigidbodies;
	private GameObject shadow;
	private bool hit;

	// Use this for initialization
	void Awake () {
		rigidbodies = GetComponentsInChildren<Rigidbody>();
		shadow = transform.FindChild("shadow").gameObject;
	}

	void OnTriggerEnter(Collider col){
		// The hit flag makes later trigger entries do nothing, so the explosion runs only once.
		if(hit){
			return;
		}
		hit = true;
		shadow.SetActive(false);
		//explode
		for(int i = 0; i < rigidbodies.Length; i++){
			rigidbodies[i].isKinematic = false;
			// The explosion centre sits 1.5 units behind the obstacle with a random sideways
			// offset, which scatters the pieces unevenly.
			rigidbodies[i].AddExplosionForce(1500, transform.position + (Vector3.forward * -3.0f * 0.5f) + (Vector3.right * Random.Range(-1f, 1f)), 50.0f, 0.2f);
			rigidbodies[i].AddForce(transform.forward * 15 + new Vector3(Random.Range(-1, 1f), Random.Range(-1, 1f), 0).normalized, ForceMode.Impulse);
			rigidbodies[i].AddRelativeTorque(new Vector3(Random.Range(-180, 180), Random.Range(-180, 180), Random.Range(-180, 180)) * 2, ForceMode.Impulse);
		}

		Singleton<LSCameraController>.Instance.ShakeCam(0.1f);

		Singleton<SoundEffectManager>.Instance.PlaySoundEffect(SoundEffectID.ObstacleHit, false);

		Invoke("OnFinishedExploding", 10.0f);
	}

	void OnFinishedExploding(){
		Destroy(gameObject);
	}
}
