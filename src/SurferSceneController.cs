/*
 * Runs the scene start. It loads the Data and UI scenes additively when their managers are
 * missing, plays the intro animation and moves the main camera to its target, then enables the
 * surfer and its slider UI. IsPaused stays true from Awake until the intro ends.
 */
using UnityEngine;
using System.Collections;

public class SurferSceneController : BaseSceneController {
	private static SurferSceneController instance;
	
	
	#region Controls
	[Header("Controls")]
	[SerializeField]
	private SurferController surferController;
	
	[SerializeField]
	private SurferUIController uiController;
	#endregion
	
	#region Intro
	[Header("Intro")]
	[SerializeField]
	private Animation animationObj;
	
	[SerializeField]
	private Transform cameraTargetPositon;
	#endregion
	
	
	#region Properties
	public static SurferSceneController Instance { get { return instance; } }
	public bool IsPaused { get; private set; }
	#endregion
	
	
	void Awake() {
		instance = this;
		IsPaused = true;
	}
	
	void OnDestroy() {
		// The static reference is cleared only if it still points at this object, so a newer
		// instance keeps its reference.
		if (Equals(instance))
			instance = null;
	}
	
	void Start() {
		StartCoroutine(CoInit());
	}
	
	private IEnumerator CoInit() {
		if (DataManager.Instance == null) {
			yield return StartCoroutine(CoLoadScene("Data"));
		}
		
		if (UIManager.Instance == null) {
			yield return StartCoroutine(CoLoadScene("UI"));
			// The wipe is opened only when the UI scene was loaded here.
			Singleton<UIScreenWipeController>.Instance.Open();
		}
		
		yield return StartCoroutine(DoPlayIntro());
	}
	
	private IEnumerator CoLoadScene(string sceneName) {
		var ao = Application.LoadLevelAdditiveAsync(sceneName);
		while (!ao.isDone) {
			yield return null;
		}
	}
	
	private IEnumerator DoPlayIntro() {
		animationObj.Play();
		
		// After 4.75 s the camera starts a 1.5 s linear move that runs alongside the animation's
		// remaining time. On iPad the end point sits 2.3 units further along z.
		yield return new WaitForSeconds(4.75f);
		
		var endPosition = cameraTargetPositon.position;
		if (FFTools.isIpad())
			endPosition.z += 2.3f;
		
		Go.to(Camera.main.transform, 1.5f, new GoTweenConfig().position(endPosition).setEaseType(GoEaseType.Linear));
		
		while (animationObj.isPlaying) {
			yield return null;
		}
		animationObj.Stop();
		
		surferController.Enable();
		uiController.Show();
		IsPaused = false;
	}
}
