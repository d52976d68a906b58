/*
 * Base for save-data components that DataManager loads with Init and writes with Save.
 */
using UnityEngine;

public abstract class IDataManager : MonoBehaviour
{
	public abstract void Init();

	public abstract void Save();
}
