using UnityEngine;

public class PlaySoundOnStart : MonoBehaviour
{
    public SoundEffectID soundToPlay;

    // Use this for initialization
    void Start()
    {
        // Plays the chosen sound once as this object starts.
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(soundToPlay, false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
