/*
 * A burning tree that particle hits put out and whose fire slowly regrows. Each particle collision
 * takes one point of life and records the hit time. Update refills life after a second without
 * hits, then scales the flame models and fades the tree's own material colours by the remaining
 * fraction. When life reaches zero, Out hides the flames, disables the collider, bounces the tree,
 * swaps particle effects, plays a sound and sends coins toward the camera. Awake must run first,
 * because it copies the material and records the flames' initial scales and height range.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
public class Fire : MonoBehaviour
{
	private float currentLife;


	#region members
	
	[SerializeField] private Transform _target;
	[SerializeField, Header("Tree")] private Renderer treeModel;
	private Material treeMaterial;
	[SerializeField] private ParticleSystem fireParticles;
	[SerializeField] private ParticleSystem fireOutParticles;
	[SerializeField] private ParticleSystem fireSmokeParticles;
	
	private float lastHitTime;
	
	[SerializeField,Header("Fire")] private float life = 2f;
	[SerializeField] private Transform[] models = new Transform[3];
	private Vector3[] initialScales = new Vector3[3];
	
	private Color treeBurnColor = Color.gray;
	private Color treeFireColor = Color.yellow;
	
	[SerializeField] private AnimationCurve treeBounceCurve = new AnimationCurve();
	
	[SerializeField, Header("Coin")] private int coinAmount = 10;
	
	#endregion
	
	#region properties
	
	public bool IsOut 
	{
		get 
		{ 
			return currentLife <= 0;
		}
	}
		
	public Transform Target 
	{
		get 
		{ 
			return _target;
		}
	}
	
	#endregion
	
	/// <summary>
	/// Lowest and highest world Y among the flame models, found in Awake; they start at the
	/// opposite extremes so the first model sets both.
	/// </summary>
	private float minimumY = float.MaxValue;
	private float maximumY = -float.MaxValue;
	
	#region unity methods
	
	void Awake()
	{
		currentLife = life;
		
		// A private copy of the shared material lets this tree tint itself without recolouring
		// other trees; OnDestroy destroys the copy.
		treeMaterial= new Material (treeModel.sharedMaterial);
		treeModel.material = treeMaterial;
		
		treeBurnColor = treeMaterial.GetColor ("_Color");
		treeFireColor = treeMaterial.GetColor ("_FireColor");
		
		initialScales = new Vector3[models.Length];
		
		for (int i = 0; i < models.Length; i++) 
		{
			Transform t = models [i];
			initialScales[i] = t.localScale;
			float posY = t.position.y;
			if (posY < minimumY)
				minimumY = posY;
			if (posY > maximumY)
				maximumY = posY;
		}
	}
	
	void OnDestroy()
	{
		Destroy (treeMaterial);
	}
	
	void Update()
	{
		if (IsOut)
			return;
		
		// Once a second has passed since the last hit, life grows back by 10 per second.
		if (lastHitTime + 1f < Time.time)
		{
			currentLife = Mathf.Clamp (currentLife + Time.deltaTime * 10, 0, life);
		}

		float percentage = Mathf.Clamp01 (currentLife / life);

		// A 1% floor keeps the flames visible while life is still above zero, since the IsOut
		// check above has already returned at zero.
		if (percentage < 0.01f)
			percentage = 0.01f;

		float distance = maximumY - minimumY;

		for (int i = 0; i < models.Length; i++) 
		{
			Transform t = models [i];
			float posY = t.position.y;

			// mul is 0 for the highest model and 1 for the lowest, then maps to 1..3. For example,
			// at 40% life the top flame shows at 0.4 scale and the bottom one at full size (0.4 *
			// 3 = 1.2, clamped to 1), so the flames shrink from the top down.
			float mul = -(posY - maximumY) / distance;
			mul = mul * 2f + 1;

			t.localScale = initialScales [i] * Mathf.Clamp01 (percentage * mul);
		}

		float lifeFraction = currentLife / life;
		
		treeMaterial.color = Color.Lerp (Color.white, treeBurnColor, lifeFraction);
		treeMaterial.SetColor ("_FireColor", Color.Lerp (Color.white, treeFireColor, lifeFraction));
	}
	
	void OnParticleCollision (GameObject other)
	{
		// Each collision callback costs one life; with the default life of 2, two hits within a
		// second put the fire out, otherwise regrowth at 10 per second refills it almost at once.
		currentLife--;
		lastHitTime = Time.time;
		
		
		#region fire is out
		
		if (IsOut)
		{
			Out ();
			
			FlyingCoinManager.Instance.Collect (coinAmount, transform.position - new Vector3(0, 2, 0), Camera.main, 0.35f, 3f, true);
		}
		
		#endregion
	}
	
	void Out ()
	{
		for (int i = 0; i < models.Length; i++)
		{
			models[i].gameObject.SetActive (false);
		}
		
		collider.enabled = false;
		
		treeMaterial.color = Color.white;
		treeMaterial.SetColor ("_FireColor", Color.white);
		
		StartCoroutine (DoBounceTree ());
		
		fireOutParticles.Play ();
		fireParticles.Stop ();
		fireSmokeParticles.Stop ();

		SoundEffectManager.Instance.PlaySoundEffect (SoundEffectID.Yay, false);
	}
	
	IEnumerator DoBounceTree ()
	{
		float time = 0;
		
		Transform treeTransform = treeModel.transform;
		Vector3 initialTreeScale = treeTransform.localScale;
		
		// Time is clamped to 1, so the last frame evaluates the curve at its end; the curve value
		// is added on top of the original scale rather than replacing it.
		while (time < 1)
		{
			time = Mathf.Clamp01 (time + Time.deltaTime);
			
			treeTransform.localScale = initialTreeScale + initialTreeScale * treeBounceCurve.Evaluate (time);
			
			yield return null;
		}
	}
	
	#endregion
}
