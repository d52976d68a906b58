/*
 * Collects the active BuildStepData components beneath this object in Awake and reorders them with
 * FFTools.SortComponentsByGameObjectName. Steps stays null until Awake runs.
 */
using UnityEngine;

public class StructureData : MonoBehaviour
{
    #region Private variables

    private BuildStepData[] steps;

    #endregion

    #region Properties
    
    public BuildStepData[] Steps
    {
        get
        {
            return steps;
        }
    }

    #endregion

    #region Monobehaviour

    private void Awake()
    {
        steps = GetComponentsInChildren<BuildStepData>(false);

        steps = FFTools.SortComponentsByGameObjectName<BuildStepData>(steps);
    }

    #endregion
}
