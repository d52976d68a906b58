using UnityEngine;

/// <summary>
/// Small helpers shared by the scenes.
/// </summary>
public static class FFTools
{
	/// <summary>
	/// True on a 4:3 screen, the shape of an iPad.
	/// </summary>
	public static bool isIpad()
	{
		return Mathf.Abs((float)Screen.width / Screen.height - 4f / 3f) < 0.01f;
	}

	/// <summary>
	/// A device with a single processor core counts as low end.
	/// </summary>
	public static bool IsLowEndDevice()
	{
		return System.Environment.ProcessorCount < 2;
	}

	/// <summary>
	/// Returns the components sorted by their game object's name, compared ordinally.
	/// </summary>
	public static T[] SortComponentsByGameObjectName<T>(T[] components) where T : Component
	{
		T[] sorted = (T[])components.Clone();
		System.Array.Sort(sorted, (a, b) => string.CompareOrdinal(a.gameObject.name, b.gameObject.name));

		return sorted;
	}
}
