/*
 * A draggable button bound to one StructurePartController. Pressing starts the part's drag and
 * raises OnStructurePartPress; releasing before assembly stops the drag and raises
 * OnStructurePartRelease. When the part reports it is assembled the button unsubscribes, slides
 * away and raises the release event so the panel can reshow the others. Show and Hide slide the
 * button between its placed position and 300 units to its left.
 */
using UnityEngine;

public class UIStructurePartController : MonoBehaviour
{
    public delegate void EventHandler();

    public event EventHandler OnStructurePartPress;
    public event EventHandler OnStructurePartRelease;

	StructurePartController structurePartController;

	Vector3 defaultPosition;
    bool isPressed = false;

    public bool IsPressed {
        get {
            return isPressed;
        }
    }

	void OnDestroy()
	{
        if(structurePartController != null)
        {
		    structurePartController.OnPartAssembled -= OnPartAssembled;
        }
        // Clearing the events drops the panel's handlers along with this button.
        OnStructurePartPress = null;
        OnStructurePartRelease = null;
	}

	public void Init(StructurePartController structurePart)
	{
        structurePartController = structurePart;
        defaultPosition = transform.localPosition;
        structurePart.SetUIController(this);
        structurePart.OnPartAssembled += OnPartAssembled;
        // Starts 300 units to the left so Show slides it in to defaultPosition.
        transform.localPosition = defaultPosition + Vector3.left * 300f;
        Show();
	}

    public void Change(StructurePartController newStructurePart)
    {
        // The assembly handler moves to the new part so events from the old one are no longer
        // handled.
        structurePartController.OnPartAssembled -= OnPartAssembled;
        newStructurePart.OnPartAssembled += OnPartAssembled;
        structurePartController = newStructurePart;
        structurePartController.SetUIController(this);
        isPressed = false;
        Show();
    }

    public void Show()
    {
        // Assembled parts stay hidden.
        if(structurePartController.IsAssembled)
            return;

        isPressed = false;
        Go.killAllTweensWithTarget (transform);
        Go.to(transform, 0.25f, new GoTweenConfig().localPosition(defaultPosition).setEaseType(GoEaseType.BackOut));
    }

    void Bounce()
    {
        structurePartController.Bounce();
    }

    public void Hide()
    {
        // A button being dragged ignores Hide, so when the panel hides every button on a press,
        // the dragged one stays put.
        if(isPressed && !structurePartController.IsAssembled)
        {
            return;
        }
        Go.killAllTweensWithTarget (transform);
        Go.to(transform, 0.15f, new GoTweenConfig().localPosition(defaultPosition + Vector3.left * 300f));
    }

	void OnPress(bool isDown)
	{
        if(structurePartController.IsAssembled)
            return;

		if (isDown)
		{
            isPressed = true;
			structurePartController.StartDrag();
            OnStructurePartPress();
            SoundEffectManager.Instance.PlaySoundEffect(SoundEffectID.BuildDragStart);
		}
		else if (isPressed)
		{
            isPressed = false;
			structurePartController.StopDrag();
            OnStructurePartRelease();
            // Reaching release without assembly means the drag failed, hence the wrong-drop sound.
            SoundEffectManager.Instance.PlaySoundEffect(SoundEffectID.BuildDragWrong);
		}
	}


    void OnPartAssembled(StructurePartController structurePart)
    {
        structurePartController.OnPartAssembled -= OnPartAssembled;
        // Cleared before raising release, so the panel's IsPressed check no longer sees this
        // button as held and can show the rest.
        isPressed = false;
        Hide();
        OnStructurePartRelease();
    }
}
