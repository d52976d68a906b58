using UnityEngine;

/// <summary>
/// Finds the pool for a kind of Poolable among the GameObjectPoolControllers below it.
/// </summary>
public class PoolManager : Singleton<PoolManager>
{
	private GameObjectPoolController[] pools;

	private void Awake()
	{
		pools = GetComponentsInChildren<GameObjectPoolController>(true);
	}

	/// <summary>
	/// Takes an object from the first pool whose prefab is a T; null when no pool holds a T.
	/// </summary>
	public T GetPoolable<T>() where T : Poolable
	{
		for (int i = 0; i < pools.Length; i++)
		{
			if (pools[i].Prefab is T)
			{
				return pools[i].GetPoolable() as T;
			}
		}

		return null;
	}
}
