/*
 * Animates one pooled coin flying from a start to an end and settles the coin balance around that
 * flight. Each Init overload stores the start and end, either as a Transform or as a fixed point,
 * along with the coin amount, a hit fraction and a sound flag, then starts CoAnimate. A negative
 * amount spends coins when the flight begins, and a positive amount adds them when it lands. After
 * landing, the coin hides and returns itself to the pool.
 */
using UnityEngine;
using System.Collections;

public class FlyingCoinController : Poolable {
	private TrailRenderer trailRenderer;
	private Renderer childRenderer;
	private Transform startingTransform;
	private Vector3 startingPoint;
	private Transform endingTransform;
	private Vector3 endingPoint;
	private Camera currentCamera;
	private int amount;
	private float pct;
	private bool playSoundOnHit;

	void Awake(){
		trailRenderer = GetComponentInChildren<TrailRenderer>();
		childRenderer = GetComponentInChildren<Renderer>();
	}

	public void Init(Transform startingTransform, Vector3 endingPoint, float delay, Camera currentCamera, int amount, float pct, bool playSoundOnHit){
		this.startingTransform = startingTransform;
		this.endingPoint = endingPoint;
		this.currentCamera = currentCamera;
		this.amount = amount;
		this.pct = pct;
		this.playSoundOnHit = playSoundOnHit;
		StartCoroutine(CoAnimate(delay));
	}

	public void Init(Vector3 startingPoint, Vector3 endingPoint, float delay, Camera currentCamera, int amount, float pct, bool playSoundOnHit){
		this.startingPoint = startingPoint;
		this.endingPoint = endingPoint;
		this.currentCamera = currentCamera;
		this.amount = amount;
		this.pct = pct;
		this.playSoundOnHit = playSoundOnHit;
		StartCoroutine(CoAnimate(delay));
	}

	public void Init(Vector3 startingPoint, Transform endingTransform, float delay, Camera currentCamera, int amount, float pct, bool playSoundOnHit){
		this.startingPoint = startingPoint;
		this.endingTransform = endingTransform;
		this.currentCamera = currentCamera;
		this.amount = amount;
		this.pct = pct;
		this.playSoundOnHit = playSoundOnHit;
		StartCoroutine(CoAnimate(delay));
	}
	
	/// <summary>
	/// Clearing both transforms stops a reused coin, started through a Vector3 overload, from
	/// flying from or to its previous target. A trail time of zero drops the old trail.
	/// </summary>
	public override void ResetPoolable(){
		startingTransform = null;
		endingTransform = null;
		trailRenderer.time = 0.0f;
	}

	IEnumerator CoAnimate(float delay){
		yield return new WaitForSeconds(delay);
		childRenderer.enabled = true;
		trailRenderer.time = 0.1f;
		UICoinCounterController.Instance.Show(true);

		// Spending deducts the whole amount before the coin moves. For example, an amount of -3
		// calls SpendCoins(3) now and adds nothing on arrival.
		if(amount < 0){
			GeneralDataManager.Instance.SpendCoins(-amount);
			UICoinCounterController.Instance.Show(true);
		}

		//Set the parent and starting position.
		//the camera needs to follow the coin for the effect. Setting it as the child of CoinCamera accomplishes this.
		if(startingTransform != null){
			// Transforms are read only now, after the delay, so a moving target is sampled at
			// launch rather than when Init ran. A set transform overrides the stored point.
			startingPoint = startingTransform.position;
		}
		if(endingTransform != null){
			endingPoint = endingTransform.position;
		}
		transform.parent = Singleton<FlyingCoinManager>.Instance.CoinCamera.transform;
		if(amount > 0){
			// Expresses the start point in the gameplay camera's local frame, then reuses those
			// coordinates under the coin camera, so the coin starts at the same place relative to
			// that camera.
			transform.localPosition = Quaternion.Inverse(currentCamera.transform.rotation) * (startingPoint -  currentCamera.transform.position);
		}else{
			// Spend coins start from a world point, which the manager takes from the coin camera's
			// screen corner.
			transform.position = startingPoint;
		}
		
		//Find ending position
		Vector3 toPosition;
		if(amount < 0){
			// Moves the target into the gameplay camera's local frame, then out through the
			// manager's transform. It then scatters the target within 1.5 units so that batches do
			// not land on one spot.
			toPosition = Quaternion.Inverse(currentCamera.transform.rotation) * (endingPoint -  currentCamera.transform.position);
			toPosition = Singleton<FlyingCoinManager>.Instance.transform.TransformPoint(toPosition);
			toPosition += Random.insideUnitSphere * 1.5f;
		}else{
			toPosition = endingPoint;
		}

		//Find a point to arc up and away from before going to target
		Vector3 viaPosition = Singleton<FlyingCoinManager>.Instance.transform.position + new Vector3(10, -8.5f, 14) + new Vector3(-Random.Range(0f, 5f), Random.Range(0f, 5f), 0);

		// The spline bends through a point offset from the manager by (10, -8.5, 14), with x
		// pulled back up to 5 and y raised up to 5 at random. The 0.5 second wait matches the
		// tween, so the later steps run on arrival.
		Go.to(transform, 0.5f, new GoTweenConfig().positionPath(new GoSpline(new []{transform.position, viaPosition, toPosition}, false), false, GoLookAtType.NextPathNode).setEaseType(GoEaseType.SineIn));
		yield return new WaitForSeconds(0.5f);

		if(endingTransform != null){
			// DontRequireReceiver lets a target without an OnCoinHit handler be hit without error,
			// and pct is passed as the argument.
			endingTransform.SendMessage("OnCoinHit", pct, SendMessageOptions.DontRequireReceiver);

			//Add coin particle effect
			CoinParticleController coinParticle = Singleton<PoolManager>.Instance.GetPoolable<CoinParticleController>();
			if(coinParticle != null){
				coinParticle.transform.position = transform.position;
				coinParticle.Init();
			}
		}

		yield return null;
		if(amount > 0){
			GeneralDataManager.Instance.AddCoins(amount);
			UICoinCounterController.Instance.Show(true);
		}

		if(playSoundOnHit){
			Singleton<SoundEffectManager>.Instance.PlaySoundEffect(SoundEffectID.CoinPickup, false);
		}
		// The renderer is hidden, but the 0.2 second wait lets the 0.1 second trail fade before
		// the coin is pooled.
		childRenderer.enabled = false;
		yield return new WaitForSeconds(0.2f);
		ReturnToPool();
	}
}
