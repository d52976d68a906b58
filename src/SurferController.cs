using UnityEngine;

/// <summary>
/// The surfer. Once enabled, the slider steers it across the track, between its left and right
/// edges.
/// </summary>
public class SurferController : MonoBehaviour
{
	[SerializeField]
	private Transform leftEdge;

	[SerializeField]
	private Transform rightEdge;

	[SerializeField]
	private float speed = 5f;

	private bool isEnabled;

	public void Enable()
	{
		isEnabled = true;
	}

	/// <summary>
	/// Moves toward GetPosition of the slider value; nothing moves before Enable.
	/// </summary>
	public void UpdatePosition(float value)
	{
		if (!isEnabled)
		{
			return;
		}

		transform.position = Vector3.Lerp(transform.position, GetPosition(value), Time.deltaTime * speed);
	}

	/// <summary>
	/// The point at t across the track's width: 0 is the left edge and 1 the right one.
	/// </summary>
	public Vector3 GetPosition(float t)
	{
		return leftEdge.position + (rightEdge.position - leftEdge.position) * t;
	}
}
