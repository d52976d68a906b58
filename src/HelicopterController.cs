/*
 * Places the helicopter on an arc in front of the current FireController and aims its hose. Each
 * frame, Update eases toward the 0..1 position from UpdatePosition and turns it into an angle
 * around the pivot, from +maximumAngle at 0 to -maximumAngle at 1. It adds a slight bob, turns
 * toward the fire that position maps to, rolls with the latest input change, and sprays only while
 * a burning fire lies in front. It stays paused after Start or Reset until a position other than
 * 0.5 arrives or Enable is called.
 */
using UnityEngine;

public class HelicopterController : MonoBehaviour
{
	[SerializeField] private FireController controller;
	[SerializeField] private FireHose hose;
	
	private float lastPosition;
	private float currentPosition;
	
	private bool isPaused = true;

	[SerializeField] private float maximumAngle = 45;
	[SerializeField] private float radius = 5;
	[SerializeField] private float height = 1;
	[SerializeField] private float moveSpeed = 1;
	[SerializeField] private float rotationSpeed = 2;
	[SerializeField] private float maximumRoll = 45;
	[SerializeField] private float rollSpeed = 10;
	
	public Transform RollTransform
	{ 
		get;
		private set;
	}
	
	void Start()
	{
		transform.position = GetStartPosition ();
		transform.rotation = GetStartRotation ();

		lastPosition = currentPosition = 0.5f;
		
		RollTransform = transform.Find ("Yaw/Pitch/Roll");
		
		hose.Stop ();
	}
	
	void Update()
	{
		if (isPaused)
			return;

		Vector3 fireCenter = controller.Pivot.position;
		// With maximumAngle 45, position 0.25 gives 45 - 90 * 0.25 = 22.5 degrees around world up,
		// radius units out along the pivot's forward.
		Vector3 helicopterPosition = Quaternion.AngleAxis (maximumAngle - maximumAngle * 2f * currentPosition, Vector3.up) * controller.Pivot.forward * radius;
		
		transform.position = fireCenter + helicopterPosition + new Vector3 (0f, height + Mathf.Sin(Time.time * 3f) * 0.075f, 0f);
		
		// fix pitch
		Vector3 desiredPoint = controller.GetFirePosition (currentPosition);
		helicopterPosition = (desiredPoint - hose.transform.position).normalized;
		
		Quaternion desiredRotation = Quaternion.LookRotation (helicopterPosition, Vector3.up);
			
		desiredRotation = Quaternion.Slerp (transform.rotation, desiredRotation, Time.deltaTime * rotationSpeed);
		transform.rotation = desiredRotation;
		

		// lastPosition holds the raw input and currentPosition the eased value, so their gap sets
		// the roll, which fades to zero as the easing catches up.
		Quaternion desiredRoll = Quaternion.AngleAxis ((lastPosition - currentPosition) * maximumRoll, Vector3.forward);
		
		RollTransform.localRotation = Quaternion.Slerp (RollTransform.localRotation, desiredRoll, Time.deltaTime * rollSpeed);

		if (isPaused == false && controller.IsInfrontOfFire (currentPosition))
		{
			hose.Shoot (controller.GetTargetPosition (currentPosition));
		}
		else
		{
			hose.Stop ();
		}
	}
	
	public Vector3 GetStartPosition ()
	{
		Vector3 fireCenter = controller.Pivot.position;
		Vector3 helicopterPosition = controller.Pivot.forward * radius;
		
		return fireCenter + helicopterPosition + new Vector3 (0f, height, 0f);
	}
	
	public Quaternion GetStartRotation ()
	{
		Vector3 lookAtPoint = controller.GetFirePosition (0.5f);
		
		Vector3 lookDirection = (lookAtPoint - GetStartPosition ()).normalized;

		return Quaternion.LookRotation (lookDirection, Vector3.up);
	}
	
	public void SetController (FireController controller)
	{
		this.controller = controller;
	}
	
	public void UpdatePosition (float position)
	{
		if (isPaused && position != 0.5f)
			isPaused = false;

		lastPosition = position;
		
		// Lerping by deltaTime * moveSpeed each frame closes a fixed share of the remaining gap,
		// so movement slows as it nears the input.
		currentPosition = Mathf.Lerp (currentPosition, position, Time.deltaTime * moveSpeed);
	}
	
	public void Enable ()
	{
		isPaused = false;
	}
	
	public void Reset ()
	{
		isPaused = true;
		currentPosition = lastPosition = 0.5f;
		hose.Stop ();
	}

}
