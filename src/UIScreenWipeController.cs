/*
 * Opens and closes a screen wipe by animating a 0 to 1 value and mapping it to the texture's UV
 * rectangle. Open and Close restart the CoAnimate coroutine by name toward 0 or 1; each frame it
 * lerps from the value it started at and calls UpdateWipe. The map button is disabled when a close
 * starts and re-enabled only when an open finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScreenWipeController : Singleton<UIScreenWipeController>
{
    [SerializeField] UITexture texture;
    [SerializeField] Vector2 endValues;
    [SerializeField] float transitionTime;
    float current;
    float goal;

    public float TransitionTime {
        get
        {
            return transitionTime;
        }
    }

    public bool IsOpen {
        get
        {
            // Reports the target, not the current state: it is true as soon as Open is called,
            // even mid-animation.
            return Mathf.Approximately(goal, 0);
        }
    }

    void Awake () {
        current = endValues.x;
        texture.enabled = true;
    }

    public void Open()
    {
        StopCoroutine("CoAnimate");
        goal = 0;
        StartCoroutine("CoAnimate");
    }

    public void Close()
    {
        // The map button stays off until CoAnimate reaches goal 0.
        UIMapPanelController.Instance.EnableMapButton(false);
        StopCoroutine("CoAnimate");
        goal = 1;
        StartCoroutine("CoAnimate");
    }

    public IEnumerator CoAnimate()
    {
        float start = current;
        float time = 0;
        while(true) {
            time += Time.deltaTime;
            // Mathf.Lerp clamps t to 1, so after transitionTime current equals goal exactly and
            // the equality check below ends the loop.
            current = Mathf.Lerp(start, goal, time/transitionTime);
            UpdateWipe();
            if (current == goal) {
                // Frames passed with Time.deltaTime, so the wipe follows Time.timeScale.
                texture.enabled = texture.alpha != 0;
                if(goal == 0) {
                    UIMapPanelController.Instance.EnableMapButton(true);
                }
                yield break;
            }
            yield return null;
        }
    }

    void UpdateWipe()
    {
        float value = Mathf.Clamp01(current);
        // Raising to the fourth power makes the wipe move slowly at first: current 0.5 gives
        // 0.0625, 0.9 gives about 0.66.
        value = Mathf.Pow(value, 4);
        if(value >= 1f)
        {
            // A fully closed wipe uses a zero-sized UV rectangle.
            texture.uvRect = new Rect(0,0,0,0);
        } else {        
            value = Mathf.Lerp(endValues.x, endValues.y, value);

            // Centres the rectangle in UV space: a size of 0.6 gives origin 0.2, covering 0.2 to
            // 0.8 on both axes.
            float origin = -value*0.5f + 0.5f;

            texture.uvRect = new Rect(origin, origin, value, value);
        }
    }


}
