/*
 * One map destination button. Its unlock state is read from and saved to PlayerPrefs under a
 * scene-based key, and it tints itself and its roads to match. It reports clicks through onClicked
 * with its lane shift and scene names. The map panel runs UnlockButton and UnlockRoad as
 * coroutines to animate unlocking, and a looping highlight marks a newly unlocked destination
 * once.
 */
using UnityEngine;
using System;
using System.Collections;

public class UIMapDestination : MonoBehaviour {
	private const string UNLOCK_KEY = "scene_unlock_";
	private const string UNLOCK_HIGHLIGHT_KEY = "scene_unlock_played_";
	
	#region Visibility activation
	[Header("Visibility activation")]
	[SerializeField]
	private string _visibleAtSceneName = string.Empty;
	#endregion
	
	#region Scene and lane shift scenes
	[Header("Scene and lane shift scenes")]
	[SerializeField]
	private string _sceneName = string.Empty;
	
	[SerializeField]
	private string alternativeSceneName = string.Empty;
	
	[SerializeField]
	private string _lsSceneName = string.Empty;
	#endregion
	
	#region Map elements
	[Header("Map elements")]
	[SerializeField]
	private UIMapRoad[] roads = new UIMapRoad[0];
	
	[SerializeField]
	private UIMapDestination destination;
	#endregion

	#region Hidden and unlock
	[Header("Hidden and unlock")]
	[SerializeField]
	private bool _isButtonAlwaysHidden = false;
	
	[SerializeField]
	private bool isInitiallyUnlocked = false;
	
	[Header("R = BW value (< 1) and G = Tint color")]
	[SerializeField]
	private Color notVisitedColor = new Color(1, 0.5f, 0, 1);
	#endregion
	
	private UISprite sprite;
	
	private Vector3 initialScale = Vector3.zero;
	
	[SerializeField]
	private ParticleRandomStartColor particles;
	
	public string VisibleAtSceneName { get { return _visibleAtSceneName; } }
	public string SceneName { get { return _sceneName; } }
	public string LsSceneName { get { return _lsSceneName; } }
	public bool IsButtonAlwaysHidden { get { return _isButtonAlwaysHidden; } }
	
	public bool IsUnlocked { get; private set; }
	public bool IsHighlightPlayed { get; private set; }
	public bool IsRoadUnlocked { get; private set; }
	
	public Action<string, string> onClicked;
	
	void Awake() {
		// An unlock saved under the alternative scene name also counts.
		IsUnlocked = isInitiallyUnlocked || PlayerPrefs.GetInt(UNLOCK_KEY + _sceneName, 0) == 1 || PlayerPrefs.GetInt(UNLOCK_KEY + alternativeSceneName, 0) == 1;
		
		sprite = GetComponent<UISprite>();
		
		initialScale = transform.localScale;
		
		IsHighlightPlayed = PlayerPrefs.GetInt(UNLOCK_HIGHLIGHT_KEY + _sceneName, 0) == 1;
		
		// The highlight plays only for destinations unlocked through saved progress, and only
		// once, because StartHighlight saves the played flag.
		if (IsUnlocked && !IsHighlightPlayed && !isInitiallyUnlocked) {
			StartHighlight();
		}
	}
	
	void Start() {
		// This is read in Start rather than Awake so that the linked destination has already set
		// its own IsUnlocked. Roads count as unlocked once that destination is unlocked.
		IsRoadUnlocked = destination == null ? false : destination.IsUnlocked;
		
		SetButtonEnabled(IsUnlocked, IsRoadUnlocked);
	}
	
	void OnClick() {
		if (!IsUnlocked) {
			return;
		}
		
		if (onClicked != null) {
			StopHighlight();
			onClicked(_lsSceneName, _sceneName);
		}
	}
	
	private void SetButtonEnabled(bool enableButton, bool enableRoad) {
		// A button marked always hidden is treated as disabled and its sprite is switched off.
		enableButton &= !_isButtonAlwaysHidden;
		
		sprite.color = enableButton ? Color.white : notVisitedColor;
		
		if (_isButtonAlwaysHidden) {
			sprite.enabled = false;
		}
		
		for (int i = 0; i < roads.Length; i++) {
			// The second argument reduces to !_isButtonAlwaysHidden, since enableButton is already
			// false for an always hidden button.
			roads[i].SetEnabled(enableRoad, enableButton || !_isButtonAlwaysHidden);
		}
	}
	
	public void StartHighlight() {
		var tweenConfig = new GoTweenConfig();
		tweenConfig.scale(initialScale * 1.3f);
		// Loops forever, ping-ponging between the stored scale and 1.3 times it, independent of
		// Time.timeScale.
		tweenConfig.setIterations(-1, GoLoopType.PingPong);
		tweenConfig.setEaseType(GoEaseType.SineIn);
		tweenConfig.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate);
		
		Go.to(transform, 0.5f, tweenConfig);
		
		IsHighlightPlayed = true;
		PlayerPrefs.SetInt(UNLOCK_HIGHLIGHT_KEY + SceneName, 1);
		PlayerPrefs.Save();
	}
	
	public void StopHighlight() {
		Go.killAllTweensWithTarget(transform);
	}
	
	public IEnumerator UnlockButton() {
		SetButtonEnabled(true, false);
		
		IsUnlocked = true;
		PlayerPrefs.SetInt(UNLOCK_KEY + _sceneName, 1);
		PlayerPrefs.Save();
		
		if (!_isButtonAlwaysHidden) {
			sprite.color = notVisitedColor;
			
			// Fades from the not visited color to white over 0.75 s, then bursts particles once
			// the fade has ended.
			Go.to(sprite, 0.75f, new GoTweenConfig()
				.colorProp("color", Color.white)
				.setEaseType(GoEaseType.ExpoInOut)
			);
			
			yield return new WaitForSeconds(0.75f);
			
			particles.Emit();
		}
		
		yield return null;
	}
	
	public IEnumerator UnlockRoad() {
		SetButtonEnabled(true, true);
		
		IsRoadUnlocked = true;
		
		var animationTime = 0.3f;
		var started = 0;
		for (int i = 0; i < roads.Length; i++) {
			var r = roads[i];
			var t = r.transform;
			if (!r.IsEnabled)
				continue;
			
			var scale = t.localScale;
			t.localScale = Vector3.zero;
			
			var config = new GoTweenConfig();
			config.scale(scale);
			config.setEaseType(GoEaseType.ExpoInOut);
			// Only enabled roads pop in, one after another. With three enabled roads the delays
			// are 0, 0.3 and 0.6 s, and the coroutine waits 0.9 s.
			config.setDelay(animationTime * started);
			config.onIterationStartHandler = o => {
				Singleton<SoundEffectManager>.Instance.PlaySoundEffect(SoundEffectID.Pop);
			};
			Go.to(t, animationTime, config);
			
			started++;
		}
		
		yield return new WaitForSeconds(started * animationTime);
	}
}
