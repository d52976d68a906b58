/*
 * Adds an inspector-set icon name, read through IconName, to unlockable data.
 */
using UnityEngine;

public abstract class ISelectorData : IUnlockableData
{
	//====================
	// MEMBERS
	//====================
	[SerializeField]
	protected string iconName            = null;

	//====================
	// PROPERTIES
	//====================
	public string IconName
	{
		get { return iconName; }
	}
}
