/*
 * Loops a hand sprite along a spline through traversePoints as a gesture hint. ShowTutorial starts
 * the CoTutorial coroutine, or defers it to OnEnable if the object is inactive; StopTutorial stops
 * it and hides the hand. Each cycle pops the hand in at the first point, moves it along the path
 * while fading it out, then waits before repeating.
 */
using System.Collections;
using UnityEngine;

public class UITutorialController : MonoBehaviour 
{
    public bool isTutorialRunning {get;private set;}
    [SerializeField] Transform handTransform;
    [SerializeField] Transform[] traversePoints;
    [SerializeField] float time;
    [SerializeField] float delay;

    Vector3 handDefaultScale;
    /// <summary>
    /// Set when ShowTutorial is called on an inactive object, because Unity cannot start a
    /// coroutine there; OnEnable starts it once and clears the flag.
    /// </summary>
    bool shouldAutoStart = false;
    void Awake()
    {
        handDefaultScale = handTransform.localScale;
        handTransform.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        if(shouldAutoStart)
        {
            StartCoroutine("CoTutorial");
            shouldAutoStart = false;
        }
    }

    public void ShowTutorial()
    {
        handTransform.gameObject.SetActive(true);
        // The hand is made invisible so nothing shows during the initial delay.
        handTransform.GetComponent<UITexture>().color = Color.clear;

        if(gameObject.activeInHierarchy)
            StartCoroutine("CoTutorial");
        else
            shouldAutoStart = true;
    }

    public void StopTutorial()
    {
        StopCoroutine("CoTutorial");
        handTransform.gameObject.SetActive(false);
        // Clearing the flag stops UISlidingActivityPanelController from checking the slider.
        isTutorialRunning = false;
    }

    IEnumerator CoTutorial()
    {
        yield return new WaitForSeconds(delay);
        // Marked running only after the first delay, so nothing watching this flag reacts during
        // it.
        isTutorialRunning = true;
        Vector3[] traverseVectors = new Vector3[traversePoints.Length];

        for(int i = 0; i < traversePoints.Length; i++)
        {
            // World positions are read once per start, so the path does not follow points that
            // move later.
            traverseVectors[i] = traversePoints[i].position;
        }

        var spline = new GoSpline(traverseVectors);
        spline.buildPath();

        handTransform.GetComponent<UITexture>().color = Color.clear;

        while(true)
        {
            handTransform.GetComponent<UITexture>().color = Color.white;
            handTransform.position = traverseVectors[0];
            // Starts 1.3 times larger and tweens back to normal size over 0.3 s for a pop effect.
            handTransform.localScale = handDefaultScale*1.3f;
            Go.to(handTransform, 0.3f, new GoTweenConfig().scale(handDefaultScale).setEaseType(GoEaseType.BackOut));

            yield return new WaitForSeconds(0.6f);
            Go.to(handTransform, time, new GoTweenConfig().positionPath(spline, false, GoLookAtType.None));
            Go.to(handTransform.GetComponent<UITexture>(), time, new GoTweenConfig().colorProp("color", Color.clear).setEaseType(GoEaseType.ExpoIn));

            yield return new WaitForSeconds(time);

            // One cycle takes 0.6 + time + delay seconds; with time 1 and delay 0.5 that is 2.1 s.
            yield return new WaitForSeconds(delay);
        }
    }
}
