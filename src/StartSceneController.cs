using System.Collections;
using UnityEngine;

/// <summary>
/// The start screen of the Main scene. It loads the Data and UI scenes when they are missing and
/// opens the screen wipe, then stays open until it is tapped or closed, which ends the scene.
/// </summary>
public class StartSceneController : BaseSceneController
{
	private static StartSceneController instance;

	private bool isOpen;

	public static StartSceneController Instance
	{
		get { return instance; }
	}

	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		if (Equals(instance))
		{
			instance = null;
		}
	}

	private void Start()
	{
		StartCoroutine(CoInit());
	}

	public bool IsOpen()
	{
		return isOpen;
	}

	public void Close()
	{
		isOpen = false;
		isDone = true;
	}

	private void OnClick()
	{
		Close();
	}

	private IEnumerator CoInit()
	{
		if (DataManager.Instance == null)
		{
			yield return StartCoroutine(CoLoadScene("Data"));
		}

		if (UIManager.Instance == null)
		{
			yield return StartCoroutine(CoLoadScene("UI"));
		}

		Singleton<UIScreenWipeController>.Instance.Open();
		isOpen = true;
	}

	private IEnumerator CoLoadScene(string sceneName)
	{
		AsyncOperation ao = Application.LoadLevelAdditiveAsync(sceneName);

		while (!ao.isDone)
		{
			yield return null;
		}
	}
}
