/*
 * Unlockable item whose id and unlock flag are set in the inspector. Init reads the flag from
 * saved data under the item's ID, and GetSaveString writes it back.
 */
using UnityEngine;

public abstract class IUnlockableData : MonoBehaviour
{
	//====================
	// MEMBERS
	//====================
	[SerializeField]
	protected string id            = null;
	[SerializeField]
	protected bool isUnlocked      = false;

	//====================
	// PROPERTIES
	//====================
	public string ID
	{
		get { return id; }
	}

	public bool IsUnlocked
	{
		get { return isUnlocked; }
	}

	//====================
	// PUBLIC METHODS
	//====================
	public abstract void Unlock();

	public void Init(SaveDataString saveDataString)
	{
		// No point in loading data from a unlocked object
		if ( isUnlocked )
		{
			return;
		}

		isUnlocked = saveDataString.GetBool(ID, 0, false);
	}

	public string[] GetSaveString()
	{
		// A locked item saves an empty string instead of "false".
		return new string[]
		{
			isUnlocked ? "true" : string.Empty
		};
	}
}
