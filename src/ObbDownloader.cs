using UnityEngine;
using System.Collections;

public class ObbDownloader : MonoBehaviour
{
	//Displays info
    public static bool IsLoaded { get; private set; }
    public static string Error { get; private set; }
	
	//Singleton
    private static ObbDownloader downloader = null;

	//Singleton Init
    public static void Download()
    {
        // Only one downloader may exist; a second call logs and returns without starting another
        // fetch.
        if (downloader != null)
        {
            Debug.LogWarning("An OBB Downloader already exists. Please dispose of this first.");
            return;
        }
	
        var go = new GameObject("OBB Downloader");
        downloader = go.AddComponent<ObbDownloader>();
		
		//Singleton, start downloading obb!
        downloader.StartCoroutine(downloader.DoFetch());
    }

	//Singleton cleanup
    public static void Dispose()
    {
        if (downloader == null) return;
		
        // The fetch is stopped before the object is destroyed.
        downloader.StopAllCoroutines();
		
        Destroy(downloader.gameObject);
    }

	//Tell to the GooglePlayDownloader to fetch the obb for us

    IEnumerator DoFetch()
    {
		//get the external storage path, null if unavailable
        var expansionPath = GooglePlayDownloader.GetExpansionFilePath();
		
        if (expansionPath != null)
        {
			//using that external storage, see if the path to the obb main file exists
            var mainPath = GooglePlayDownloader.GetMainOBBPath(expansionPath);
			
			//request download if not
            if (mainPath == null)
            {
                GooglePlayDownloader.FetchOBB();
                // Polls every half second until the main file path appears, with no upper limit on
                // waiting.
                while (mainPath == null)
                {
                    mainPath = GooglePlayDownloader.GetMainOBBPath(expansionPath);
                    yield return new WaitForSeconds(0.5f);
                }
            }

            // Opens the package through the local file scheme with cache version 0.
            var www = WWW.LoadFromCacheOrDownload("file://" + mainPath,0);
            yield return www;

            if (www.error != null)
            {
                Error = www.error;
            }
        }
        else
        {
            Error = "Missing external storage";
            yield return null;
        }
		
        // Set on both success and failure, so callers must check Error to tell them apart.
        IsLoaded = true;
    }
}
