/*
 * Runs the helicopter firefighting scene over a sequence of fire groups. CoInit loads the Data and
 * UI scenes additively when their managers are missing, opens the screen wipe, then shows the
 * slider panel. Each frame the slider steers the helicopter. Once the current group is done, or B
 * is released, the helicopter flies to the next group with the panel hidden; after the last group
 * the scene sets isDone.
 */
using UnityEngine;
using System.Collections;

public class FireSceneController : BaseSceneController
{
    private int current = 0;
	[SerializeField] private FireController[] fires = new FireController[0];
	[SerializeField] private HelicopterController helicopter;
	[SerializeField] private HelicopterAnimationMove helicopterMove;

	private UISlidingActivityPanelController ui;
	private bool isAnimating;

	private void Awake ()
	{
		Transform camTransform = Camera.main.transform;
		FireController f = fires [0];

		// The camera starts at the first group's pivot so the opening view matches where the
		// helicopter hovers.
		camTransform.position = f.CameraPivot.position;
		camTransform.rotation = f.CameraPivot.rotation;
	}

    private void Start()
    {
		StartCoroutine (CoInit ());
    }
	
	// Update is called once per frame
	void Update ()
	{
		// isAnimating stays true until DoAnimate finishes, so neither steering nor progress
		// happens during a transition.
		if (isAnimating || current == fires.Length)
			return;

		FireController fc = fires [current];

		if (ui != null) {
			// The slider is inverted, so slider value 0 steers to aim position 1, the last fire.
			helicopter.UpdatePosition (1 - ui.Slider.value);
		}

		if (!fc.IsDone () && !Input.GetKeyUp(KeyCode.B))
			return;

		current++;

		if (current < fires.Length) {
			FireController newController = fires [current];
			helicopter.SetController (newController);
			helicopter.Reset ();
			if (ui != null)
				StartCoroutine (ui.Hide ());
			StartCoroutine (DoAnimate (helicopter.transform.position, newController));
		}

		if (current == fires.Length) {
			StartCoroutine (CoIsDone ());
		}

		isAnimating = true;
	}

	private IEnumerator CoInit ()
	{
		if (DataManager.Instance == null)
			yield return StartCoroutine (CoLoadScene ("Data"));
		
		if (UIManager.Instance == null)
			yield return StartCoroutine (CoLoadScene ("UI"));
		
		Singleton<UIScreenWipeController>.Instance.Open ();
		yield return new WaitForSeconds(1f);
		
		
		ui = UIManager.Instance.Get<UISlidingActivityPanelController> ();
		// 0.5 is the centre aim; HelicopterController stays paused until a value other than 0.5
		// reaches it.
		ui.Slider.value = 0.5f;
		UIManager.ChangePanel (ui);
	}

	private IEnumerator CoLoadScene (string sceneName)
	{
		AsyncOperation async = Application.LoadLevelAdditiveAsync (sceneName);
		
		while (!async.isDone)
		{
			yield return null;
		}
	}

	private IEnumerator CoIsDone ()
	{
		StartCoroutine (ui.Hide());
		yield return new WaitForSeconds(1f);
		isDone = true;
	}

	private IEnumerator DoAnimate (Vector3 from, FireController fc)
	{
		yield return StartCoroutine (helicopterMove.DoAnimate (from, fc, ui.Slider.value));
		ui.Slider.value = 0.5f;
		StartCoroutine (ui.Show ());
		isAnimating = false;
	}
}
