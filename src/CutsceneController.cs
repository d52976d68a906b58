/*
 * Plays an Animation component's clips one after another. When the clip just started is listed in
 * interactiveClips, a UI slider takes over and scrubs that clip. While attempts remain, pushing
 * the slider past a limit starts SnapBack, which takes the slider from the player, nudges it and
 * runs it back to zero. Once the attempts are used up, reaching the clip's end resumes normal
 * playback and closes the panel. Callback messages report each snap back and the finish.
 */
using UnityEngine;
using System.Collections;

public class CutsceneController : BaseSceneController
{
	//====================
	// INTERNAL
	//====================
	public enum CutsceneState : int
	{
		None,
		Normal,
		Interactive
	}

	/// <summary>
	/// Message payload for callbackMethod: attempt is the number of attempts left when a snap back
	/// starts (3, 2 or 1) and 0 when the clip is finished; delay is always callbackDelay.
	/// </summary>
	public struct Callback
	{
		public int attempt;
		public float delay;
		public Callback(int attempt, float delay)
		{
			this.attempt = attempt;
			this.delay   = delay;
		}
	}

	//====================
	// STATIC
	//====================
	private static CutsceneController instance;
	public static CutsceneController Instance
	{
		get { return instance; }
	}

	//====================
	// MEMBERS
	//====================
	[SerializeField]
	[Header("Animation")]
	private float animationReturnMultiplier             = 2f;
	[SerializeField]
	private Animation animationObj                      = null;

	[SerializeField]
	[Header("Interactive")]
	private AnimationClip[] interactiveClips;
	[SerializeField]
	private float interactiveCompleteLimit              = 1f;
	[SerializeField]
	private float forcedLimit                           = 0.5f;
	[SerializeField]
	private bool useCompleteInteractiveClip             = false;
	
	/// <summary>
	/// While true, UpdateInteractiveState stops setting clip time from the slider, so SnapBack can
	/// drive the clip or the slider on its own.
	/// </summary>
	private bool stopSliderUpdateAnimation              = false;

	/// <summary>
	/// Slider limit for each attempt, indexed by 3 - attempts: 0.3 on the first try, 0.5 on the
	/// second, 0.7 on the third.
	/// </summary>
	private float[] interactiveSliderAttemptLimits      = { 0.3f, 0.5f, 0.7f, 1f };
	[SerializeField]
	private bool useForcedLimit                         = false;
	private int snapBackCount                           = 0;
	
	[SerializeField]
	private bool useSnapToAnimationPosition             = false;

	[SerializeField]
	[Header("Interactive callback")]
	private Component callbackComponent                = null;
	[SerializeField]
	private string callbackMethod                       = string.Empty;
	[SerializeField]
	private float callbackDelay                         = 0.5f;

	[SerializeField]
	[Header("Tutorial")]
	private bool showTutorialHand = false;


	//====================
	// PROPERTIES
	//====================
	public float NormalStateTime
	{
		get;
		private set;
	}

	public string CurrentClipName
	{
		get { return currentAnimationStateName; }
	}

	/// <summary>
	/// Starts at 3 and drops by one per snap back; the 3 - attempts index depends on that start
	/// value.
	/// </summary>
	private int attempts = 3;
	/// <summary>
	/// False from the moment a snap back starts until it finishes, so neither the limit nor the
	/// finish check reacts to the slider in between.
	/// </summary>
	private bool sliderLive = true;

	//====================
	// MEMBERS
	//====================
	// Built in
	private int nextAnimationIndex                      = 0;

	private AnimationClip[] animationClips              = null;

	private CutsceneState state                         = CutsceneState.None;
	private string currentAnimationStateName            = null;
	
	private SliderFX sliderFX=null;

	public bool hasTwoMusicTracks                      = false;
	public bool sliderSounds                           = false;

	//====================
	// AWAKE / UPDATE
	//====================
	private void Awake()
	{
		instance                = this;

		// If we don't have a sound manager load the data scene
		if (Singleton<SoundEffectManager>.Instance == null)
			StartCoroutine(LoadDataScene());

		// Cache animation component if needed
		if ( animationObj == null )
		{
			animationObj        = GetComponent<Animation>();
		}
	}

	private void OnDestroy()
	{
		if ( Equals(instance) )
		{
			instance = null;
		}
	}

	private void Start()
	{
		// Cache the clip names
		animationClips = new AnimationClip[animationObj.GetClipCount()];
		int index = 0;
		foreach (AnimationState animationState in animationObj)
		{
			animationClips[index] = animationState.clip;
			index++;
		}

		state = CutsceneState.Normal;

		if (sliderSounds)
		{
			sliderFX = FindObjectOfType(typeof(SliderFX)) as SliderFX;
		}

		if (UISlidingActivityPanelController.Instance != null)
		{
			UISlidingActivityPanelController.Instance.Slider.value = 0;
		}
	}

	private void Update()
	{
		switch ( state )
		{
			case CutsceneState.Normal:
				UpdateNormalState();
				break;
			case CutsceneState.Interactive:
				UpdateInteractiveState();
				break;
		}
	}

	// This load happens somewhere else but on some scenes that don't do this
	// we do it here before playing the state
	private IEnumerator LoadDataScene()
	{
		yield return Application.LoadLevelAdditiveAsync("Data");
	}

	private void FindAndPlaySceneMusic(int number)
	{
		switch (number)
		{
		case 1:
			GameObject mus1 = GameObject.Find("Music1");
			if (mus1 == null)
				return;
			mus1.GetComponent<MusicDelayController>().Play();
			break;
		case 2:
			// its ok for there to not be a second track
			GameObject mus2 = GameObject.Find("Music2");
			if (mus2 == null)
				return;

			mus2.GetComponent<MusicDelayController>().Play();
			break;
		}
	}
	
	private void UpdateNormalState()
	{
		// 1. Wait for animation to finish
		// switch to next animation state
		if (!animationObj.isPlaying && nextAnimationIndex < animationClips.Length )
		{
			// Stop previous animationState
			currentAnimationStateName = animationClips[nextAnimationIndex].name;
           	animationObj.Stop();

            animationObj.Play(currentAnimationStateName);
			nextAnimationIndex++;

		}

		// The block above starts the next clip if one remains, so nothing is playing here only
		// after the last clip has ended.
		if (!animationObj.isPlaying )
			isDone=true;

		// 2. Check if next state needs interaction by checking clipname
		if ( IsAnimationInteractive() )
		{
			// Animation needs interaction, thus switch to new state
			snapBackCount = 0;
			// snapBackCount restarts for each interactive clip; attempts is not reset here.
			state = CutsceneState.Interactive;
		}

		NormalStateTime += Time.deltaTime;
	}

	/// <summary>
	/// Coroutine started once for each exceeded limit. It drops the player's hold and disables
	/// input and both colliders while the slider returns, then restores them all at the end.
	/// </summary>
	private IEnumerator SnapBack()
	{
		UISlider slider = UISlidingActivityPanelController.Instance.Slider;
		stopSliderUpdateAnimation = useCompleteInteractiveClip;
		slider.gameObject.SendMessage("OnPress", false, SendMessageOptions.RequireReceiver);
		UICamera.RemoveTouch(UICamera.currentTouchID);
		UICamera.SetDragOnAll(null);
		slider.ignoreInput = true;
		UISlidingActivityPanelController.Instance.coll.enabled = false;
		slider.collider.enabled = false;
		if (sliderSounds)
			sliderFX.SlideDownFX();
		float startValue = slider.value;
		// Two elastic tweens of 0.4 s each push sliderValue 0.05 and then 0.1 past the release
		// point, e.g. 0.52 to 0.57, then 0.62.
		float wait = 0.8f;
		Go.to(slider,0.5f*wait,new GoTweenConfig().floatProp("sliderValue",startValue+0.05f,false).setEaseType(GoEaseType.ElasticOut));
		yield return new WaitForSeconds(0.5f*wait);
		Go.to(slider,0.5f*wait,new GoTweenConfig().floatProp("sliderValue",startValue+0.1f,false).setEaseType(GoEaseType.ElasticOut));
		yield return new WaitForSeconds(0.5f*wait);
		if (useCompleteInteractiveClip)
		{
			// complete animation forward
			AnimationState currentAnimation = animationObj[currentAnimationStateName];
			// Runs the frozen clip forward to 99.95% of its length; staying just below length
			// keeps the exact length == time test in UpdateInteractiveState from ending the
			// interaction.
			float maxDuration = currentAnimation.length * (1f - 0.0005f);
			float t = currentAnimation.time;

			while (t < maxDuration)
			{
				t += Time.deltaTime;

				if (t < maxDuration)
				{
					currentAnimation.time = t;
				}
				else
				{
					// Last frame, clamp to the end of the clip
					currentAnimation.time = maxDuration;
				}

				yield return null;
			}

			if ( useSnapToAnimationPosition )
			{
				currentAnimation.time = 0;
			}
			else
			{
				slider.value = 1f - 0.0005f;
			}
		}

		// With useSnapToAnimationPosition, the clip stays at time 0 while the slider returns;
		// otherwise the clip follows the slider and plays backward.
		stopSliderUpdateAnimation = useSnapToAnimationPosition;

		// play animation backward
		while (slider.value > 0)
		{
			// Drops by animationReturnMultiplier per second: at the default 2, a slider at 0.62
			// reaches zero in about 0.31 s.
			slider.value = Mathf.Clamp01(slider.value - Time.deltaTime * animationReturnMultiplier);
			yield return null;
		}

		stopSliderUpdateAnimation = false;
		slider.ignoreInput = false;
		UISlidingActivityPanelController.Instance.coll.enabled = true;
		slider.collider.enabled = true;
		snapBackCount++;
		sliderLive = true;
	}

	/// <summary>
	/// On entry the clip still has speed 1. The first pass sets it to 0 so only the slider moves
	/// it, and opens the slider panel. Speed goes back to 1 only when the interaction ends.
	/// </summary>
	private void UpdateInteractiveState()
	{
		if (UISlidingActivityPanelController.Instance.gameObject.activeSelf && UISlidingActivityPanelController.Instance.coll == null)
		{
			UISlidingActivityPanelController.Instance.coll = GameObject.Find("Thumb").GetComponent<BoxCollider>();
		}

		AnimationState currentAnimation = animationObj[currentAnimationStateName];

		if (sliderLive)
		{
			// 1. Raise the slider loop volume
			if (sliderSounds)
			{
				// Loop volume is twice the slider value once the slider passes 0.1; a slider at
				// 0.3 gives 0.6.
				if (UISlidingActivityPanelController.Instance.Slider.value > 0.1f && sliderFX.LoopVolume < 1f) sliderFX.LoopVolume = UISlidingActivityPanelController.Instance.Slider.value*2f;
			}
			if (attempts > 0)
			{
				// With 2 attempts left the index is 1 and the limit 0.5, so a slider at 0.52
				// starts a snap back and sends Callback(2, callbackDelay).
				float sliderLimit = interactiveSliderAttemptLimits[(3 - attempts)];
				if (useCompleteInteractiveClip)
				{
					sliderLimit = interactiveCompleteLimit;
				}
				else if (useForcedLimit)
				{
					sliderLimit = forcedLimit;
				}

				if (UISlidingActivityPanelController.Instance.Slider.value > sliderLimit)
				{
					sliderLive = false;
					StartCoroutine(SnapBack());
					if (callbackComponent != null)
					{
						callbackComponent.SendMessage(callbackMethod, new Callback(attempts, callbackDelay),
													  SendMessageOptions.DontRequireReceiver);
					}
					attempts--;
				}
			}
		}

		// 2. When animation is complete, change slider back to normal & change state back to NormalState
		if (currentAnimation.speed == 1)
		{
			currentAnimation.speed = 0;

			UISlidingActivityPanelController.Instance.Slider.value = 0;
		

			UIManager.ChangePanel(UISlidingActivityPanelController.Instance);

			if (showTutorialHand)
			{
				UISlidingActivityPanelController.Instance.ShowTutorial();
			}
		}

		if (!stopSliderUpdateAnimation)
		{
			// Clip time is the slider's fraction of the clip length; 0.5 on a 4 s clip gives 2 s,
			// and a slider at 1 makes time equal length.
			currentAnimation.time = currentAnimation.length * UISlidingActivityPanelController.Instance.Slider.value;
		}

		if (currentAnimation.length == currentAnimation.time )
		{
			// Only after all attempts are used does reaching the end resume playback, start the
			// optional second track, send Callback(0, callbackDelay) and close the panel.
			if ( sliderLive && attempts <= 0 )
			{
				if (sliderSounds)
				{
					sliderFX.SlideDownFX();
				}
				currentAnimation.speed = 1;

				state = CutsceneState.Normal;

				if (hasTwoMusicTracks)
				{
					FindAndPlaySceneMusic(2);
				}
				
				if (callbackComponent != null)
				{
					callbackComponent.SendMessage(callbackMethod, new Callback(0, callbackDelay),
												  SendMessageOptions.DontRequireReceiver);
				}

				UIManager.ChangePanel(null);
			}
		}
	}

	/// <summary>
	/// Checks the clip started most recently (index - 1) against interactiveClips by name; before
	/// any clip has started there is nothing to check.
	/// </summary>
	private bool IsAnimationInteractive()
	{
		// Valid to see if any animations are interactive
		if ( nextAnimationIndex < 1 )
		{
			return false;
		}

		for ( int i = 0; i < interactiveClips.Length; i++ )
		{
			if (animationClips[nextAnimationIndex-1].name == interactiveClips[i].name )
			{
                // Break on first occurance
				return true;
			}
		}

		return false;
	}
}
