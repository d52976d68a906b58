using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out copies of one Poolable prefab: an idle copy is switched on and reused, otherwise a new
/// copy is made under this object.
/// </summary>
public class GameObjectPoolController : MonoBehaviour
{
	[SerializeField]
	private Poolable prefab;

	private List<Poolable> copies = new List<Poolable>();

	public Poolable Prefab
	{
		get { return prefab; }
	}

	public Poolable GetPoolable()
	{
		for (int i = 0; i < copies.Count; i++)
		{
			if (!copies[i].gameObject.activeSelf)
			{
				copies[i].gameObject.SetActive(true);
				return copies[i];
			}
		}

		Poolable copy = Instantiate(prefab) as Poolable;
		copy.transform.parent = transform;
		copies.Add(copy);

		return copy;
	}
}
