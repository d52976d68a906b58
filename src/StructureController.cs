/*
 * Runs a whole build from start to exit. CoBuild hides every step's parts and sets the ghost
 * material pulsing. For each step, it turns the model, creates the step's clones and ghosts, and
 * hands the step to the parts panel. Then, each frame until the step is done, it drives dragging
 * on those clones. Afterwards it awards coins per part, stops the pulse, may turn the model back,
 * and ends the scene through BuildSceneController.
 */
using UnityEngine;
using System.Collections;

public class StructureController : MonoBehaviour
{
    #region Variables

    [SerializeField]
    private StructureData data;

    [SerializeField]
    private Transform modelTransform;

    [SerializeField]
    private Material ghostMaterial;

    [SerializeField]
    private bool returnToInitialRotationAfterCompletion;

	private Quaternion initialRotation = Quaternion.identity;

    #endregion

    #region Monobehaviour

	private void Awake()
	{
		initialRotation = modelTransform.localRotation;
	}

    #endregion

    #region Commands

    public void Init()
    {
        StartCoroutine(CoBuild());
    }

    #endregion

    #region Coroutines
    
    private IEnumerator CoBuild()
    {
        BuildStepData[] steps = data.Steps;

        for (int i = 0; i < steps.Length; i++)
        {
            steps[i].HideParts();
        }

        ghostMaterial.SetColor("_TintColor", new Color(1, 1, 1, 0.05f));

        // This tween loops between alpha 0.05 and 0.2 indefinitely, so it is killed once the build
        // ends.
        Go.to(ghostMaterial, 0.55f, new GoTweenConfig().materialColor(new Color(1, 1, 1, 0.2f), "_TintColor").setIterations(-1, GoLoopType.PingPong));

        for (int i = 0; i < steps.Length; i++)
        {
            yield return new WaitForSeconds(0.55f);

            Go.to(modelTransform, 0.6f, new GoTweenConfig().rotation(steps[i].Rotation, false).setEaseType(GoEaseType.ExpoOut));

            SoundEffectManager.Instance.PlaySoundEffect(SoundEffectID.BuildRotate);

            // This wait outlasts the 0.6 s turn, so the ghosts appear on a still model.
            yield return new WaitForSeconds(0.7f);

            steps[i].Init(ghostMaterial);

            yield return new WaitForSeconds(0.25f);

            UIStructurePartsPanelController.Instance.Init(steps[i]);

            while (!steps[i].IsDone)
            {
                // Dragging is driven from here rather than from each part, so only the current
                // step's clones respond.
                for(int j=0; j < steps[i].AssemblyParts.Length; j++)
                {
                    steps[i].AssemblyParts[j].UpdateDrag();
                }

                yield return null;
            }

            SoundEffectManager.Instance.PlaySoundEffect(SoundEffectID.Yay);
        }
	    
        if(BuildSceneController.Instance.ReceiveCoinsForBuilds)
        {

            var parts = GetComponentsInChildren<StructurePartController>();

	        foreach(var part in parts)
	        {
	            // Each part yields two coins, released 0.1 s apart.
	            Singleton<FlyingCoinManager>.Instance.Collect(2, part.transform, BuildSceneController.Instance.mainCamera, true);
			    
	            yield return new WaitForSeconds(0.1f);
	        }

        }
			
		Go.killAllTweensWithTarget(ghostMaterial);
		
		if(returnToInitialRotationAfterCompletion)
		{
			Go.to(modelTransform, 0.6f, new GoTweenConfig().localRotation(initialRotation, false).setEaseType(GoEaseType.ExpoOut));
			yield return new WaitForSeconds(0.6f);
		}
		else
		{
			yield return new WaitForSeconds(2);
		}
		
        BuildSceneController.Instance.Exit();
    }

    #endregion
}
