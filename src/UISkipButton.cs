/*
 * A click asks SceneManager to skip the scene that is currently playing.
 */
using UnityEngine;

public class UISkipButton : MonoBehaviour 
{
	void OnClick()
	{
		SceneManager.Instance.SkipCurrentScene();
	}
}
