/*
 * Picks and plays one of two clips on wake, applies the static mute flag, then raises the volume
 * each frame until it reaches full.
 */
using UnityEngine;

public class musicSource : MonoBehaviour
{
    private static AudioSource thisAudioSource;
    public AudioClip[] musics=new AudioClip[2];
    public static bool isMute;


    private void Awake(){
        thisAudioSource=gameObject.GetComponent<AudioSource>();
        // Random.Range with ints excludes its upper bound, so only 0 or 1.
        thisAudioSource.clip=musics[Random.Range(0,2)];
        thisAudioSource.Play();
        muteAudio();
    }

    public static void muteAudio(){
        if(thisAudioSource){
            if(isMute) thisAudioSource.mute=true;
            else thisAudioSource.mute=false;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if(thisAudioSource.volume<1f){
            thisAudioSource.volume+=Time.deltaTime*0.1f;
        }
    }
}
