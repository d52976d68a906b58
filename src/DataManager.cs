/*
 * Scene-wide owner of save data. Awake records the instance and fills EncryptedPlayerPrefs.keys
 * with five strings. Start finds every IDataManager component under this object and calls Init on
 * each. Pausing or quitting calls Save on each. The Escape key quits the application.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
	//====================
	// MEMBERS
	//====================
	// Static
	private static DataManager instance;

	// Built in
	private IDataManager[] dataManagers;

	//====================
	// PROPERTIES
	//====================
	public static DataManager Instance
	{
		get { return instance; }
	}

	//====================
	// AWAKE / UPDATE
	//====================
	private void Awake()
	{
		instance = this;

		EncryptedPlayerPrefs.keys      = new string[5];
		EncryptedPlayerPrefs.keys[0]   = "ENCRYPTION_KEY_1";
		EncryptedPlayerPrefs.keys[1]   = "ENCRYPTION_KEY_2";
		EncryptedPlayerPrefs.keys[2]   = "ENCRYPTION_KEY_3";
		EncryptedPlayerPrefs.keys[3]   = "ENCRYPTION_KEY_4";
		EncryptedPlayerPrefs.keys[4]   = "ENCRYPTION_KEY_5";
	}

	private void Start()
	{
		// Init the data managers
		InitDataManagers();
	}

	private void OnApplicationPause(bool isPause)
	{
		if ( isPause )
		{
			SaveAll();
		}
	}

	private void OnApplicationQuit()
	{
		SaveAll();
	}

	private void OnDestroy()
	{
		if ( Equals(instance) )
		{
			instance = null;
		}
	}

	private void Update()
	{
		if ( Input.GetKeyDown(KeyCode.Escape) )
		{
			Application.Quit();
		}
	}

	//====================
	// PRIVATE METHODS
	//====================
	private void InitDataManagers()
	{
		// Passing true includes inactive children, so disabled managers are also loaded and later
		// saved.
		dataManagers = GetComponentsInChildren<IDataManager>(true);
		for (int i = 0; i < dataManagers.Length; i++)
		{
			dataManagers[i].Init();
		}
	}

	private void SaveAll()
	{
		for (int i = 0; i < dataManagers.Length; i++)
		{
			dataManagers[i].Save();
		}
	}
}
