/*
 * Slides a UI object between its placed local position and that position plus offset, using two
 * tween configs built in Init. Show and Hide kill any running tween on the transform and start the
 * opposite one, ignoring time scale. The static helpers look the component up on another script's
 * object and log when it is missing.
 */
using UnityEngine;

public class UIPopInTweenController : MonoBehaviour
{
	[SerializeField] Vector3 offset;
    [SerializeField] bool startOut;
	
	/// <summary>
	/// tweenIn moves to the captured origin and tweenOut to origin + offset; both are fixed when
	/// Init runs.
	/// </summary>
	GoTweenConfig tweenIn;
	GoTweenConfig tweenOut;

    [SerializeField] float inDuration = 0.4f;
    [SerializeField] GoEaseType easeIn = GoEaseType.ExpoOut;
    [SerializeField] float outDuration = 0.4f;
    [SerializeField] GoEaseType easeOut = GoEaseType.ExpoIn;

    private bool isOnScreen;
    private bool isAnimating;

    public static void Show(MonoBehaviour script)
    {
        UIPopInTweenController popInController = script.GetComponent<UIPopInTweenController>();
        if(popInController != null)
            popInController.Show();
        else
            Debug.Log("Cannot find UI Pop In Tween Controller on: " + script.name);
    }

    public static void Hide(MonoBehaviour script)
    {
        UIPopInTweenController popInController = script.GetComponent<UIPopInTweenController>();
        if(popInController != null)
            popInController.Hide();
        else
            Debug.Log("Cannot find UI Pop In Tween Controller on: " + script.name);
    }

	public float InDuration {
		get {
			return inDuration;
		}
	}

	public float OutDuration {
		get {
			return outDuration;
		}
	}

    public bool IsOnScreen
    {
        get { return isOnScreen; }
    }

    public bool IsAnimating
    {
        get { return isAnimating; }
    }

	public void Init(Vector3 offset, float inDuration, float outDuration)
    {
        this.offset = offset;
        this.inDuration = inDuration;
        this.outDuration = outDuration;
        // Code-driven setup always starts off-screen, whatever startOut was set to in the
        // inspector.
        startOut = true;
        isOnScreen = !startOut;
        // Rebuilds the configs with the new offset. When the component is added at runtime Awake
        // already ran with a zero offset and did not move it, so origin is still the placed
        // position; with offset (0,-2000,0) and origin y 0 the object jumps to y -2000.
        Init();
    }
	
	public void Show()
	{
		// Killing the running tween lets Show interrupt a Hide part way, continuing from the
		// current position.
		Go.killAllTweensWithTarget(transform);
		Go.to(transform, inDuration, tweenIn);
        // isOnScreen flips as soon as the tween starts; isAnimating stays true until
        // OnAnimationDone runs.
        isOnScreen = true;
        isAnimating = true;
	}
	
	public void Hide()
	{
		Go.killAllTweensWithTarget(transform);
        Go.to(transform, outDuration, tweenOut);
        isOnScreen = false;
        isAnimating = true;
	}
	
	void Awake()
	{
        isOnScreen = !startOut;
        Init();
	}
	
    void Init()
	{

		// Origin is whatever localPosition is when Init runs, so Init must be called while the
		// object sits at its on-screen position.
		Vector3 origin = transform.localPosition;
		Vector3 destination = origin + offset;
		
		// TimeScaleIndependentUpdate keeps the slide moving when Time.timeScale is 0.
		tweenIn = new GoTweenConfig().localPosition(origin).setEaseType(easeIn).setUpdateType(GoUpdateType.TimeScaleIndependentUpdate).onComplete(OnAnimationDone);
        tweenOut = new GoTweenConfig().localPosition(destination).setEaseType(easeOut).setUpdateType(GoUpdateType.TimeScaleIndependentUpdate).onComplete(OnAnimationDone);
        if(startOut)
        {
            transform.localPosition = destination;
        }
	}

    void OnAnimationDone(AbstractGoTween abstractGoTween)
    {
        isAnimating = false;
    }
}
