/*
 * Boots a build scene. It makes sure the shared Data and UI scenes are loaded additively, opens
 * the screen wipe, starts the structure build and, after a delay, may show the tutorial. Awake
 * publishes the static instance and may begin the Data load. The Start coroutine waits for both
 * loads before doing anything else. Exit marks the scene done and raises OnExit.
 */
using UnityEngine;
using System.Collections;

public class BuildSceneController : BaseSceneController
{
    #region Public Delegates

    public delegate void EventHandler();

    #endregion

    #region Private variables

    [SerializeField]
    private StructureController structureController;

    protected static BuildSceneController instance;
    /// <summary> Game camera </summary>
	/// 
	public Camera mainCamera;

	public Camera uiCamera;

	public bool showTutorial;

	public UITutorialController tutController;

    [SerializeField]
    private bool receiveCoinsForBuilds = true;

	private AsyncOperation dataSceneLoad;

	#endregion

	protected virtual void Start()
	{
		StartCoroutine(CoInit());
	}

	// Add any additional scene stuff for inherited scenes here
	protected virtual void Awake()
	{   
		instance = this;

		// Only the sound manager is checked here, while CoInit checks DataManager instead, so
		// either place can be the one that starts the Data load.
		if (SoundEffectManager.Instance == null)
		{
			StartCoroutine(LoadDataScene());
		}
	}
	
	// Clean up any references
	private void OnDestroy()
	{
		instance = null;
	}
	
	protected IEnumerator LoadDataScene()
	{
		dataSceneLoad = Application.LoadLevelAdditiveAsync ("Data");
		
		yield return dataSceneLoad;
	}
	
	protected virtual IEnumerator CoInit()
	{
		if (DataManager.Instance == null)
		{
			// A load already begun in Awake is awaited, not started again.
			AsyncOperation dataLoad = dataSceneLoad ?? Application.LoadLevelAdditiveAsync("Data");

			while (!dataLoad.isDone)
			{
				yield return null;
			}
		}
        
        if (UIManager.Instance == null)
        {
        	AsyncOperation uiLoad = Application.LoadLevelAdditiveAsync("UI");
			
			while (!uiLoad.isDone)
			{
				yield return null;
			}
        }
        
        Singleton<UIScreenWipeController>.Instance.Open();

        // The structure is started only after both scenes are loaded.
        structureController.Init();
        StartCoroutine(WaitAndDisplaytutorial());
    }

    private IEnumerator WaitAndDisplaytutorial()
    { 
        yield return new WaitForSeconds(5);
        
        // showTutorial is read after the five-second wait, so changes made during the wait still
        // count.
        if(showTutorial)
        {
        tutController.ShowTutorial();
        }

    }

	public		virtual		void		Exit()
	{
        isDone = true;
        if (OnExit != null) OnExit();
	}

	public	event BuildSceneController.EventHandler OnExit;

	public static BuildSceneController Instance
	{
		get { return instance; }
	}

    public bool ReceiveCoinsForBuilds
    {
        get
        {
            return receiveCoinsForBuilds;
        }
    }
}
