/*
 * A panel that slides its slider in and out with the slider's UIPopInTweenController and runs a
 * hand tutorial over it. While the tutorial runs, moving the slider past 0.1 stops it. ForceHide
 * slides the slider out and then deactivates the panel.
 */
using System.Collections;
using UnityEngine;

public class UISlidingActivityPanelController : UIPanelController
{
	[SerializeField] UISlider slider;
    [SerializeField] UITutorialController tutorialController;
    public BoxCollider coll;

    public UISlider Slider {
        get {
            return slider;
        }
    }

	static UISlidingActivityPanelController instance;
	public static UISlidingActivityPanelController Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		// The last instance to wake becomes Instance; OnDestroy clears it only if it is still this
		// one.
		instance = this;
	}

	void OnDestroy()
	{
		if (Equals(instance))
			instance = null;
	}

    void Update()
    {
        // Checks the slider only after the tutorial's delay has passed and it marked itself
        // running.
        if(!tutorialController.isTutorialRunning)
            return;

        if(slider.value > 0.1f)
            tutorialController.StopTutorial();
    }

	public override void Init()
	{
	}

    public void ShowTutorial()
    {
        tutorialController.ShowTutorial();
    }

	public override IEnumerator Show()
	{
        slider.GetComponent<UIPopInTweenController>().Show();
        yield break;
	}
	
	public void ForceHide()
	{
        UIPopInTweenController popIn = slider.GetComponent<UIPopInTweenController>();
        // Does nothing when the slider is already off-screen; StopAllCoroutines cancels an earlier
        // DoForceHide still waiting.
        if(popIn.IsOnScreen)
        {
            StopAllCoroutines();
            StartCoroutine(DoForceHide());
        }
	}

    IEnumerator DoForceHide()
    {
        yield return StartCoroutine(Hide());
        gameObject.SetActive(false);
    }
	
	public override IEnumerator Hide()
	{
        slider.GetComponent<UIPopInTweenController>().Hide();

        // Waits a fixed 0.5 s regardless of the pop-in controller's out duration.
        yield return new WaitForSeconds(0.5f);
	}
}
