using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the game from scene to scene. It lives in the Data scene and is kept across level loads;
/// a later copy destroys itself. It watches the loaded scene's controller: when that scene is done
/// or skipped and a scene is queued, or a scene is queued right after ClearQueue (a pick on the
/// map), it closes the screen wipe and loads the next queued scene, which opens the wipe again.
/// When the scene is done and nothing is queued, it shows the map at this scene once.
/// </summary>
public class SceneManager : Singleton<SceneManager>
{
	private Queue<string> queue = new Queue<string>();
	private BaseSceneController controller;
	private bool isSkipped;
	private bool isPicked;
	private bool isMapShown;
	private bool isLoading;

	public string CurrentScene
	{
		get { return Application.loadedLevelName; }
	}

	public string CurrentLocation
	{
		get { return GetLocation(CurrentScene); }
	}

	private void Awake()
	{
		if (Instance != this)
		{
			enabled = false;
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// The ID of the location whose scene this is, or an empty string when there is none.
	/// </summary>
	public string GetLocation(string sceneName)
	{
		if (LocationDataManager.Instance != null)
		{
			foreach (LocationData location in LocationDataManager.Instance.GetComponentsInChildren<LocationData>(true))
			{
				if (location.SceneName == sceneName)
				{
					return location.ID;
				}
			}
		}

		return string.Empty;
	}

	public void ClearQueue()
	{
		queue.Clear();
		isPicked = true;
	}

	public void AddSceneToQueue(string sceneName)
	{
		queue.Enqueue(sceneName);
	}

	public void SkipCurrentScene()
	{
		isSkipped = true;
	}

	private void Update()
	{
		// Waits until the old scene's controller is gone with its level.
		if (isLoading)
		{
			if (controller != null)
			{
				return;
			}
			isLoading = false;
		}

		if (controller == null)
		{
			controller = FindObjectOfType(typeof(BaseSceneController)) as BaseSceneController;
			isSkipped = isPicked = isMapShown = false;
			return;
		}

		bool isSceneDone = controller.IsDone || isSkipped;

		if (queue.Count > 0 && (isSceneDone || isPicked))
		{
			StartCoroutine(CoLoadNext());
		}
		else if (isSceneDone && !isMapShown && UIMapPanelController.Instance != null)
		{
			// A map the player has already opened is left as it is.
			isMapShown = true;
			if (!UIMapPanelController.Instance.IsMapActive)
			{
				UIMapPanelController.Instance.StartCoroutine(UIMapPanelController.Instance.TransitionToNext(CurrentScene, false));
			}
		}
	}

	private IEnumerator CoLoadNext()
	{
		isLoading = true;
		string sceneName = queue.Dequeue();

		UIScreenWipeController wipe = Singleton<UIScreenWipeController>.Instance;
		if (wipe != null)
		{
			wipe.Close();
			yield return new WaitForSeconds(wipe.TransitionTime);
		}

		Application.LoadLevel(sceneName);
	}
}
