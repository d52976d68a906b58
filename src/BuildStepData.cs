/*
 * Holds one step of a build: the parts it contains and the model rotation to show. Init clones
 * every part into a draggable copy and turns the original into a ghost at the target spot.
 * assemblyParts[i] is always the clone of parts[i], and that index pairing links the two
 * throughout. Each clone's assembly event destroys its ghost, and the step reports IsDone once
 * every clone is assembled.
 */
using UnityEngine;

public class BuildStepData : MonoBehaviour
{
    #region Variables

    [SerializeField]
    private Vector3 rotation;

    [SerializeField]
    private StructurePartController[] parts;

    [SerializeField]
    private bool isHiddenFromStart = true;

    private StructurePartController[] assemblyParts;

    private bool isDone;

    #endregion

    #region Properties

    public Vector3 Rotation
    {
        get
        {
            return rotation;
        }
    }

    public StructurePartController[] Parts
    {
        get
        {
            return parts;
        }
    }

    public StructurePartController[] AssemblyParts
    {
        get
        {
            return assemblyParts;
        }
    }

    public bool IsHiddenFromStart
    {
        get
        {
            return isHiddenFromStart;
        }
    }

    public bool IsDone
    {
        get
        {
            return isDone;
        }
    }

    #endregion

    #region MonoBehaviour

    private void Start()
    {
        // Steps shown from the start keep their parts visible until HideParts is called directly.
        if (!isHiddenFromStart)
        {
            return;
        }

        HideParts();
    }

    #endregion

    #region Commands

    public void Init(Material ghostMaterial)
    {
        CreateAssemblyParts(ghostMaterial);
    }

    public void HideParts()
    {
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].Init(true);
        }
    }

    private void CreateAssemblyParts(Material ghostMaterial)
    {
        assemblyParts = new StructurePartController[parts.Length];

        for (int i = 0; i < parts.Length; i++)
        {
            Renderer[] renderers = parts[i].GetComponentsInChildren<Renderer>();

            for (int j = 0; j < renderers.Length; j++)
            {
                renderers[j].enabled = true;
            }

            // The clone copies parent and transform first so that Init(false) records the part's
            // real home position, rotation and scale. Only afterwards is it parked far off screen.
            assemblyParts[i] = Instantiate(parts[i]) as StructurePartController;

            assemblyParts[i].transform.parent = parts[i].transform.parent;

            assemblyParts[i].transform.position = parts[i].transform.position;

            assemblyParts[i].transform.localRotation = parts[i].transform.localRotation;

            assemblyParts[i].transform.localScale = parts[i].transform.localScale;

            assemblyParts[i].Init(false);

            assemblyParts[i].transform.localPosition = new Vector3(-1000, -1000, -1000);

            assemblyParts[i].OnPartAssembled += new StructurePartController.EventHandler(OnPartAssembled);

            parts[i].MakeGhost(ghostMaterial);
        }

        // This runs in a second pass because InitSimilarityList maps originals to clones by index
        // and needs every clone to exist.
        for (int i = 0; i < assemblyParts.Length; i++)
        {
            assemblyParts[i].InitSimilarityList(assemblyParts, parts);
        }
    }

    #endregion

    #region Callbacks

    private void OnPartAssembled(StructurePartController structurePartController)
    {
        for (int i = 0; i < assemblyParts.Length; i++)
        {
            // Equal indexes pair a clone with its ghost, so the ghost of whichever slot was filled
            // is removed.
            if (structurePartController == assemblyParts[i])
            {
                Destroy(parts[i].gameObject);
            }
        }

        for (int i = 0; i < assemblyParts.Length; i++)
        {
            if (!assemblyParts[i].IsAssembled)
            {
                return;
            }
        }

        for (int i = 0; i < assemblyParts.Length; i++)
        {
            // A freshly built delegate still removes the handler, since delegates with the same
            // target and method compare equal.
            assemblyParts[i].OnPartAssembled -= new StructurePartController.EventHandler(OnPartAssembled);
        }

        isDone = true;
    }

    #endregion
}
