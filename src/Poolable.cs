using UnityEngine;

/// <summary>
/// An object handed out by a GameObjectPoolController. Returning it resets it and switches it off,
/// which marks it as idle for the pool to hand out again.
/// </summary>
public abstract class Poolable : MonoBehaviour
{
	public void ReturnToPool()
	{
		ResetPoolable();
		gameObject.SetActive(false);
	}

	public abstract void ResetPoolable();
}
