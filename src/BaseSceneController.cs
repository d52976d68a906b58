using UnityEngine;

/// <summary>
/// Root of a scene. The scene sets isDone once it has finished; SceneManager reads it to move on.
/// </summary>
public class BaseSceneController : MonoBehaviour
{
	protected bool isDone;

	public bool IsDone
	{
		get { return isDone; }
	}
}
