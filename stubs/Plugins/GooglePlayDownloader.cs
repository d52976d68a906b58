// Stand-in for GooglePlayDownloader, the store's expansion-file (OBB) service. The expansion folder
// is a setting; none set, or a folder that does not exist, reads as a device without external
// storage. FetchOBB asks no store.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	/// <summary>The expansion folder setting (the host fills it); null: none.</summary>
	public static string ExpansionFolder;

	public static string GetExpansionFilePath()
	{
		return ExpansionFolder != null && Directory.Exists(ExpansionFolder) ? ExpansionFolder : null;
	}

	/// <summary>The first main.*.obb file in the folder, else null.</summary>
	public static string GetMainOBBPath(string expansionFilePath)
	{
		if (!Directory.Exists(expansionFilePath)) return null;
		string[] files = Directory.GetFiles(expansionFilePath, "main.*.obb");
		return files.Length > 0 ? files[0] : null;
	}

	public static void FetchOBB()
	{
		Debug.Log("No store here: the expansion file is not downloaded.");
	}
}
