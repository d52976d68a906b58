/*
 * Lays out one UIStructurePartController button per part of a build step, spawning them one at a
 * time, and coordinates them: a press on any button hides all of them, and a release shows them
 * again once none is held. CleanUp stops spawning, unhooks and destroys the buttons and clears the
 * array, so Init must run again before the press and release handlers are used.
 */
using System.Collections;
using UnityEngine;

public class UIStructurePartsPanelController : MonoBehaviour
{
	/// <summary>
	/// Vertical spacing between buttons in local units.
	/// </summary>
	const float dist = 150;
	
	static UIStructurePartsPanelController instance;
	public static UIStructurePartsPanelController Instance
	{
		get { return instance; }
	}
	
	[SerializeField]
	UIStructurePartController structurePartPrefab;
	[SerializeField]
	Transform structurePartsParent;
	
	UIStructurePartController[] structureParts;

    void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		if (Equals(instance))
			instance = null;
	}
	
	public void Init(BuildStepData buildStepData)
	{
        StartCoroutine(CoInit(buildStepData));
	}

    public void CleanUp()
    {
        // Stops CoInit, so no more buttons are spawned into the array.
        StopAllCoroutines();
        for(int i = 0; i < structureParts.Length; i++)
        {
            if(structureParts[i] == null)
                continue;
            // Handlers are removed before destruction so a late event cannot reach this panel.
            structureParts[i].OnStructurePartPress -= OnStructurePartPress;
            structureParts[i].OnStructurePartRelease -= OnStructurePartRelease;
            Destroy(structureParts[i].gameObject);
        }
        structureParts = null;
    }
	
	IEnumerator CoInit(BuildStepData buildStepData)
	{
		int count = buildStepData.Parts.Length;
		// Centres the column on y 0: with 3 parts startY is -150, giving buttons at y -150, 0 and
		// 150.
		float startY = -0.5f*(dist*(count - 1));
		structureParts = new UIStructurePartController[count];
		for(int i = 0; i < count; i++)
		{
			// All buttons share x 110 in the parent's local space.
			Vector3 localPosition = new Vector3(110, startY + i*dist, 0);
			structureParts[i] = Instantiate(structurePartPrefab) as UIStructurePartController;
			structureParts[i].transform.parent = structurePartsParent;
			// Resets scale after reparenting so the prefab keeps its size under the parent.
			structureParts[i].transform.localScale = Vector3.one;
			structureParts[i].transform.localPosition = localPosition;
			structureParts[i].Init(buildStepData.AssemblyParts[i]);
            structureParts[i].OnStructurePartPress += OnStructurePartPress;
            structureParts[i].OnStructurePartRelease += OnStructurePartRelease;
            // Buttons appear one by one, 0.2 s apart. CleanUp during this time sees a partly
            // filled array and stops the rest.
            yield return new WaitForSeconds (0.2f);
		}
	}

    void OnStructurePartPress()
    {
        // Each pressed button refuses to hide in its own Hide, so only the other buttons slide
        // away.
        for(int i = 0; i < structureParts.Length; i++)
        {
            structureParts[i].Hide();
        }
    }

    void OnStructurePartRelease()
    {
        bool canShow = true;
        // Buttons are reshown only when no button is still held.
        for(int i = 0; i < structureParts.Length; i++)
        {
            if(structureParts[i].IsPressed)
                canShow = false;
        }
        if(canShow)
        {
            for(int i = 0; i < structureParts.Length; i++)
            {
                structureParts[i].Show();
            }
        }
    }
}
