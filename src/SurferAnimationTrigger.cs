using UnityEngine;

/// <summary>
/// Stands on the track between groups of coins. It scrolls toward the surfer at the track's speed,
/// as the coins do, and plays its animation once the surfer reaches it.
/// </summary>
public class SurferAnimationTrigger : MonoBehaviour
{
	private SurferTrackController track;
	private SurferController surfer;
	private bool isPlayed;

	public void Set(SurferTrackController track)
	{
		this.track = track;
		surfer = FindObjectOfType(typeof(SurferController)) as SurferController;
	}

	private void FixedUpdate()
	{
		if (track == null || SurferSceneController.Instance.IsPaused)
		{
			return;
		}

		transform.position += new Vector3(0, 0, -track.Speed * Time.fixedDeltaTime);

		if (!isPlayed && transform.position.z <= surfer.transform.position.z)
		{
			isPlayed = true;
			animation.Play();
		}
	}
}
