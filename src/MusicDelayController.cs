/*
 * Starts the object's AudioSource after a millisecond delay while tweening its volume from zero to
 * the AudioLevels music volume or an override level, optionally jumping into the clip first;
 * FadeDown tweens it back to zero.
 */
using UnityEngine;
using System.Collections;

public class MusicDelayController : MonoBehaviour
{
    public int delayInMS = 0;
    public float factor = 0;
    private float intendedVolume = 0;
    public bool overrideVolume = false;
    [SerializeField]
    private float overrideLevel;
    public bool autoPlay = true;

    private void Awake()
    {
        audio.playOnAwake = false;
    }

    private void Start()
    {
        intendedVolume = AudioLevels.instance.musicVolume;
        if (autoPlay)
        {
            if (factor > 0.001f)
            {
                // factor picks a fraction of the clip: 0.5 on a 10 s clip starts at 5 s.
                audio.time = factor * audio.clip.length;
            }
            Play();
        }
    }

    public void FadeDown()
    {
        Go.to(audio, 1.2f, new GoTweenConfig().floatProp("volume", 0, false));
    }

    private void FadeUp()
    {
        audio.volume = 0;
        if (overrideVolume){
            intendedVolume = overrideLevel;
        }
        Go.to(audio, 0.5f, new GoTweenConfig().floatProp("volume", intendedVolume, false).setEaseType(GoEaseType.ExpoIn));
    }

    public void Play()
    {
        // The fade-up starts before the delay, so a delay over 0.5 s lets it finish before the
        // sound begins.
        FadeUp();
        StartCoroutine(WaitAndPlay());
    }

    IEnumerator WaitAndPlay()
    {
        yield return new WaitForSeconds(delayInMS / 1000f);
        audio.Play();
    }


}
