/*
 * Plays sound effects through one AudioSource that is shared statically. Awake sets up that source
 * and the clip list from this component. effectOn stops whatever is playing, sets the volume, and
 * plays the chosen clip. muteAudio applies the static isMute flag.
 */
using UnityEngine;

public class audioEffects : MonoBehaviour
{
    private static AudioSource thisAudioSource;
    public static bool isMute = false;
    public AudioClip[] audioClips = new AudioClip[5];
    static AudioClip[] staticAudioClips = new AudioClip[5];

    void Awake()
    {
        // The static members point at the latest Awake's component. effectOn needs a prior Awake,
        // because thisAudioSource starts out null.
        staticAudioClips = audioClips;
        thisAudioSource = gameObject.GetComponent<AudioSource>();
        muteAudio();
    }

    public static void muteAudio()
    {
        if (thisAudioSource)
        {
            if (isMute)
                thisAudioSource.mute = true;
            else
                thisAudioSource.mute = false;
        }
    }

    public static void effectOn(int numberEffect)
    {
        thisAudioSource.Stop();
        // Effects 0 and 3 play at 0.3 volume; all others play at full volume.
        if (numberEffect == 0 || numberEffect == 3)
            thisAudioSource.volume = 0.3f;
        else
            thisAudioSource.volume = 1;
        thisAudioSource.clip = staticAudioClips[numberEffect];
        thisAudioSource.Play();
    }
}
