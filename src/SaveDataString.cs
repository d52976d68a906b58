using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps string arrays under string IDs and stores them all in one player-prefs entry, one ID per
/// line with values split by ';'.
/// </summary>
public class SaveDataString
{
	private string saveKey;
	private Dictionary<string, string[]> saveDict = new Dictionary<string, string[]> ();
	
	public SaveDataString (string key)
	{
		saveKey = key;
	}
	
	/// <summary>
	/// Load the data with the specified key from the player prefs, if not found, create a new instance
	/// </summary>
	/// <param name="key">Key</param>
	public static SaveDataString Load (string key)
	{
		SaveDataString saveData = new SaveDataString (key);
		saveData.Load ();
		
		if (saveData.saveDict.Count > 0)
			return saveData;
		else
			return new SaveDataString (key);
	}
	
	
	/// <summary>
	/// A null or empty ID is skipped, and a duplicate ID never replaces the stored array.
	/// </summary>
	public void Add (string saveID, string[] saveStringArray)
	{
		if (string.IsNullOrEmpty (saveID) == true)
			return;
		
		if (saveDict.ContainsKey (saveID) == true)
			return;
		
		saveDict.Add (saveID, saveStringArray);
	}
	
	/// <summary>
	/// Gets all the keys in the dictionary
	/// </summary>
	public string[] GetKeys ()
	{
		List<string> keyList = new List<string> ();
		foreach (string key in saveDict.Keys)
		{
			keyList.Add (key);
		}
		return keyList.ToArray ();
	}
	
	/// <summary>
	/// Gets the saved data with the specified saveID.
	/// </summary>
	/// <param name="saveID">Save I.</param>
	public string[] Get (string saveID)
	{
		if (saveDict.ContainsKey (saveID) == false)
			return new string[]{};
		
		return saveDict [saveID];
	}
	
	/// <summary>
	/// Gets the saved data with the specified saveID and index
	/// </summary>
	/// <returns>The saved data with the specified saveID and index.</returns>
	/// <param name="saveID">Save I.</param>
	/// <param name="index">Index.</param>
	/// <param name="defaultValue">The default value if the data do not exist under that index.</param>
	public string GetString (string saveID, int index, string defaultValue)
	{
		if (saveDict.ContainsKey (saveID) == false || saveDict [saveID].Length <= index)
			return defaultValue;
		
		return saveDict [saveID] [index];
	}
	
	
	
	/// <summary>
	///  Gets the saved data with the specified saveID and index in int type
	/// </summary>
	/// <returns>The int.</returns>
	/// <param name="saveID">Save I.</param>
	/// <param name="index">Index.</param>
	/// <param name="defaultValue">The default value if failed.</param>
	public int GetInt (string saveID, int index, int defaultValue)
	{
		if (saveDict.ContainsKey (saveID) == false || saveDict [saveID].Length <= index)
			return defaultValue;
		
		string save = saveDict [saveID] [index];
		int value;
		
		if (int.TryParse (save, out value) == true)
			return value;
		else
			return defaultValue;
	}
	
	
	
	/// <summary>
	///  Gets the saved data with the specified saveID and index in float type
	/// </summary>
	/// <returns>The float.</returns>
	/// <param name="saveID">Save I.</param>
	/// <param name="index">Index.</param>
	/// <param name="defaultValue">The default value if failed.</param>
	public float GetFloat (string saveID, int index, float defaultValue)
	{
		if (saveDict.ContainsKey (saveID) == false || saveDict [saveID].Length <= index)
			return defaultValue;
		
		string save = saveDict [saveID] [index];
		float value;
		
		if (float.TryParse (save, out value) == true)
			return value;
		else
			return defaultValue;
	}
	
	/// <summary>
	///  Gets the saved data with the specified saveID and index in bool type
	/// </summary>
	/// <returns><c>true</c> if status saved get bool the specified saveID index defaultValue; otherwise, <c>false</c>.</returns>
	/// <param name="saveID">Save I.</param>
	/// <param name="index">Index.</param>
	/// <param name="defaultValue">The default value if failed.</param>
	public bool GetBool (string saveID, int index, bool defaultValue)
	{
		if (saveDict.ContainsKey (saveID) == false || saveDict [saveID].Length <= index)
			return defaultValue;
		
		string save = saveDict [saveID] [index];
		
		// Any text other than "true" in any letter case reads as false, so defaultValue only
		// applies when the entry is missing.
		return (save.ToLower () == "true");
	}
	
	/// <summary>
	/// Determines whether this dictionary contains the specified key.
	/// </summary>
	/// <returns><c>true</c> if this dictionary contains the specified key; otherwise, <c>false</c>.</returns>
	/// <param name="key">Key.</param>
	public bool ContainsKey (string key)
	{
		return saveDict.ContainsKey (key);
	}
	
	/// <summary>
	/// Return the length of the save data with the specified saveID.
	/// </summary>
	/// <param name="saveID">Save I.</param>
	public int Count (string saveID)
	{
		if (saveDict.ContainsKey (saveID) == false)
			return 0;
		
		return saveDict [saveID].Length;
	}
	
	/// <summary>
	/// Save this instance to the player prefs.
	/// </summary>
	public void Save ()
	{
		PlayerPrefs.SetString (saveKey, CreateFormattedSaveString ());
	}
	
	private void Load ()
	{
		if (PlayerPrefs.HasKey (saveKey))
		{
			ParseSaveString (PlayerPrefs.GetString (saveKey, "#cheater#"));
		}
	}
	
	/// <summary>
	/// The format has no escaping, so a ';' or newline inside an ID or value changes how the data
	/// splits on reload.
	/// </summary>
	private string CreateFormattedSaveString ()
	{
		string saveString = string.Empty;
		
		foreach (var savedData in saveDict)
		{
			saveString += savedData.Key;
			
			foreach (var data in savedData.Value)
			{
				saveString += ";" + data;	
			}
			
			saveString += "\n";
		}
		
		return saveString;	
	}
	
	/// <summary>
	/// Runs only into an empty dictionary; the "#cheater#" marker is the fallback passed to
	/// GetString and leaves the data empty.
	/// </summary>
	private void ParseSaveString (string saveString)
	{
		if (saveDict.Count > 0)
			return;
		
		if (saveString == "#cheater#")
		{
			return;
		}
		
		StringReader reader = new StringReader (saveString);
		
		string line = null;
		// Each line becomes ID plus values, for example "name;a;b" gives ID "name" with ["a","b"];
		// a line with the same ID twice makes Dictionary.Add throw.
		while ((line = reader.ReadLine()) != null)
		{
			var splitString = line.Split (';');
			
			string saveID = splitString [0]; //name; coins; levelList
			
			string[] saveStringArray = new string[splitString.Length - 1];
			
			for (int i = 1; i < splitString.Length; i++)
			{
				saveStringArray [i - 1] = splitString [i];
			}
			
			saveDict.Add (saveID, saveStringArray);
		}
	}
}
