using UnityEngine;

/// <summary>
/// Base for components with one live instance in the scenes. Instance finds that instance the
/// first time it is asked for and keeps it until the object is destroyed.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			// A destroyed instance reads as null, so the next live one is looked up again.
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(T)) as T;
			}

			return instance;
		}
	}
}
