/*
 * Runs the world map panel. TransitionToNext slides the map in on an animation curve and plays
 * unlock animations for destinations up to the requested one. It then waits until the player picks
 * a destination or closes the map, slides the map out, and queues the scene change. isInputLocked
 * gates clicks, clearing isMapActive ends the wait, and changeToScene carries the chosen scene
 * from the click handler to the end of the transition.
 */
using UnityEngine;
using System;
using System.Collections;

public class UIMapPanelController : UIPanelController {
	private static UIMapPanelController instance;
	
	[SerializeField]
	private UIMapButton mapButton;
	
	[SerializeField]
	private GameObject mapObj;
	
	[SerializeField]
	private UIMapDestination unlockMapButtonAt;
	
	private bool isInputLocked = false;
	private bool isMapActive;
	public bool IsMapActive {
		get {
			return isMapActive;
		}
	}
	
	[SerializeField]
	private AnimationCurve inoutCurve;
	private float inoutTime;
	
	[SerializeField]
	private UISprite grayBackground;
	
	private float originalPixelOffset;
	
	[SerializeField]
	private UIMapDestination[] destinations = new UIMapDestination[0];
	
	[SerializeField]
	private float speed = 2f;

	private Vector2[] inoutPositions = new Vector2[2];
	
	[SerializeField]
	private float waitTimeTillAnimation = 1f;
	
	public static UIMapPanelController Instance { get { return instance; } }
	
	public override bool IsHideable {
		get { return false; }
	}
	
	private string changeToLsScene = string.Empty;
	private string changeToScene = string.Empty;
	
	void Awake() {
		instance = this;
		
		// The map button stays hidden until it was unlocked once or the VehicleSelector
		// destination was unlocked.
		bool unlocked = PlayerPrefs.HasKey("mapButton_unlocked") || PlayerPrefs.HasKey("scene_unlock_VehicleSelector");
		if (!unlocked) {
			mapButton.gameObject.SetActive(false);
		}

		inoutPositions[1] = transform.localPosition;
		// The out position lies one and a half screen widths left of the panel's position.
		inoutPositions[0] = inoutPositions[1] - new Vector2(Screen.width * 1.5f, 0);
		mapObj.transform.localPosition = inoutPositions[0];
		
		grayBackground.collider.enabled = false;
		
		for (int i = 0; i < destinations.Length; i++) {
			destinations[i].onClicked += OnButtonClicked;
		}
		
		mapButton.onClick += OnMapButtonClicked;
	}

	void Start() {
		mapObj.SetActive(false);
		originalPixelOffset = mapObj.GetComponent<UIAnchor>().pixelOffset.y;
	}
	
	void OnDestroy() {
		instance = null;
	}
	
	public override void Init() {
	}
	
	/// <summary>
	/// Returns the first destination whose VisibleAtSceneName matches, or null if none does.
	/// </summary>
	public UIMapDestination Get(string visibleAtSceneName) {
		for (int i = 0; i < destinations.Length; i++) {
			var d = destinations[i];
			if (d.VisibleAtSceneName.Equals(visibleAtSceneName)) {
				return d;
			}
		}
		return null;
	}
	
	private void Unlock(string sceneName) {
		isInputLocked = true;
		StartCoroutine(DoUnlock(sceneName));
	}
	
	private IEnumerator DoUnlock(string sceneName) {
		// Destinations are walked in array order as a route. Each locked button is unlocked along
		// with the road leaving it, stopping before the road of the target destination.
		for (int i = 0; i < destinations.Length; i++) {
			var d = destinations[i];
			if (!d.IsUnlocked) {
				yield return StartCoroutine(d.UnlockButton());
			}
			
			if (d.SceneName.Equals(sceneName)) {
				// We reached our destination
				break;
			}
			
			if (!d.IsRoadUnlocked) {
				yield return StartCoroutine(d.UnlockRoad());
			}
		}
		Singleton<SoundEffectManager>.Instance.PlaySoundEffect(SoundEffectID.Yay, true);
		yield return null;
		isInputLocked = false;
	}
	
	public IEnumerator TransitionToNext(string sceneName, bool highlight) {
		// isInputLocked blocks clicks on the map button and the destinations until the slide-in and any
		// unlock animation have finished.
		isMapActive = isInputLocked = true;
		gameObject.SetActive(true);
		grayBackground.collider.enabled = true;
		CInput.SetInputCaptureEnabled(true);
		
		var destination = Get(sceneName);
		
		changeToLsScene = string.Empty;
		changeToScene = string.Empty;
		
		if (destination != null) {
			if (destinations[0].SceneName.Equals(sceneName) && highlight) {
				// First scene map animation is running
			}
			else {
				var anchor = mapObj.GetComponent<UIAnchor>();
				// The stored vertical offset is applied only while the screen wipe is open;
				// otherwise it is zero.
				anchor.pixelOffset = new Vector2(0, Singleton<UIScreenWipeController>.Instance.IsOpen ? originalPixelOffset : 0);
				
				if (!highlight) {
					var color = grayBackground.color;
					color.a = 0.5f;
					Go.to(grayBackground, 1f / speed, new GoTweenConfig()
						.colorProp("color", color)
						.setEaseType(GoEaseType.Linear)
						.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
					);
				}
				
				mapObj.SetActive(true);
				mapObj.transform.localPosition = inoutPositions[0];
				
				while (inoutTime < 1f) {
					// inoutTime moves from its current value toward 1 at speed per unscaled
					// second, so with speed 2 the slide takes 0.5 s. The curve maps it to a
					// relative offset from -1 (off to the left) to 0.
					inoutTime = Mathf.Clamp01(inoutTime + Time.unscaledDeltaTime * speed);
					float t = inoutCurve.Evaluate(inoutTime);
					
					anchor.relativeOffset.x = -1f + t;
					
					yield return null;
				}
				anchor.relativeOffset.x = 0;
				
				if (!destination.IsUnlocked) {
					yield return new WaitForSeconds(waitTimeTillAnimation);
					yield return StartCoroutine(DoUnlock(destination.SceneName));
				}
				
				// The map button appears, and this is saved, once a destination at or past
				// unlockMapButtonAt in the array is reached. A null or unlisted unlockMapButtonAt
				// gives index -1, so any destination qualifies.
				if (Array.IndexOf(destinations, destination) >= Array.IndexOf(destinations, unlockMapButtonAt)
					&& !mapButton.gameObject.activeSelf)
				{
					PlayerPrefs.SetInt("mapButton_unlocked", 1);
					PlayerPrefs.Save();
					mapButton.gameObject.SetActive(true);
				}
				
				if (highlight && destination.IsUnlocked) {
					destination.StartHighlight();
				}
				
				isInputLocked = false;
				EnableButtons();
				
				// Waits until a destination click or Close clears isMapActive, or until the start
				// scene controller reports it is open.
				while (isMapActive && (StartSceneController.Instance == null || !StartSceneController.Instance.IsOpen())) {
					yield return null;
				}
				
				if (!changeToScene.Equals(string.Empty)) {
					Singleton<SoundEffectManager>.Instance.PlaySoundEffect(SoundEffectID.Yay, true);
				}
				
				yield return null;
				
				if (!highlight) {
					var color = grayBackground.color;
					color.a = 0f;
					Go.to(grayBackground, 1f / speed, new GoTweenConfig()
						.colorProp("color", color)
						.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
					);
				}
				isMapActive = false;
				isInputLocked = true;
				
				while (inoutTime > 0f) {
					inoutTime = Mathf.Clamp01(inoutTime - Time.unscaledDeltaTime * speed);
					float t = inoutCurve.Evaluate(inoutTime);
					
					anchor.relativeOffset.x = -1f + t;
					
					yield return null;
				}
				
				destination.StopHighlight();
				
				// -1.01 parks the map just past the left edge before it is deactivated.
				anchor.relativeOffset.x = -1.01f;
				mapObj.SetActive(false);
				
				// The scene change is queued only after the slide out, and only when a destination
				// was clicked.
				if (!changeToScene.Equals(string.Empty)) {
					ChangeToScene(changeToLsScene, changeToScene);
				}
			}
		}
		grayBackground.collider.enabled = false;
		
		// Every path, including a null destination, ends by releasing input capture and unpausing.
		isInputLocked = isMapActive = false;
		
		CInput.SetInputCaptureEnabled(false);
		
		Pause.Unpause();
		
		yield return null;
	}
	
	private void ChangeToScene(string lsSceneName, string sceneName) {
		SceneManager.Instance.ClearQueue();
		
		if (SceneManager.Instance.CurrentScene.Equals(sceneName)) {
			// We are on the same scene
			return;
		}
		
		var locationPrev = SceneManager.Instance.CurrentLocation;
		var locationNext = SceneManager.Instance.GetLocation(sceneName);
		// When the new scene lies in a different, named location, the lane shift scene is queued
		// before it.
		if (!locationPrev.Equals(locationNext) && !locationNext.Equals(string.Empty)) {
			// We have a lane shift, let's append it before the new scene
			SceneManager.Instance.AddSceneToQueue(lsSceneName);
		}
		
		SceneManager.Instance.AddSceneToQueue(sceneName);
	}
	
	public void Close() {
		if (!isMapActive)
			return;
		
		isMapActive = false;
		// Clearing the target makes the transition end without a scene change.
		changeToScene = string.Empty;
	}
	
	public void EnableMapButton(bool enabled) {
		mapButton.collider.enabled = enabled;
	}
	
	protected override void ToggleColliders(bool enable) {
		// The map button keeps its own collider state across the base toggle.
		var mapButtonEnabled = mapButton.collider.enabled;
		
		base.ToggleColliders(enable);
		
		EnableMapButton(mapButtonEnabled);
	}
	
	void OnMapButtonClicked() {
		if (isInputLocked) {
			return;
		}
		
		if (StartSceneController.Instance != null) {
			StartSceneController.Instance.Close();
		}
		
		if (isMapActive) {
			Close();
		}
		else {
			// The map opens at the unlocked destination with the highest index, or at the first
			// one if no later one is unlocked.
			var lastUnlocked = destinations[0];
			for (int i = 1; i < destinations.Length; i++) {
				if (destinations[i].IsUnlocked) {
					lastUnlocked = destinations[i];
				}
			}
			var curScene = SceneManager.Instance != null ? SceneManager.Instance.CurrentScene : string.Empty;
			// The game is paused unless the current scene is StartScene or its name starts with LS
			// or Build.
			Pause.DoPause(!(
				curScene.Equals("StartScene") ||
				curScene.StartsWith("LS") ||
				curScene.StartsWith("Build")
			));
			
			// Stopping all coroutines ends any running transition before the new one starts.
			StopAllCoroutines();
			StartCoroutine(TransitionToNext(lastUnlocked.VisibleAtSceneName, false));
		}
	}
	
	void OnButtonClicked(string lsSceneName, string sceneName) {
		if (isInputLocked) {
			return;
		}
		
		// Clearing isMapActive ends the wait in TransitionToNext, which then slides out and queues
		// the chosen scene.
		isMapActive = false;
		isInputLocked = true;
		DisableButtons();
		
		changeToScene = sceneName;
		changeToLsScene = lsSceneName;
		SceneManager.Instance.ClearQueue();
	}

}
