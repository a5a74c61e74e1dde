/*
 * Each time the object is enabled, plays one randomly chosen clip once on the assigned
 * AudioSource.
 */
using UnityEngine;
using UnityEngine.Audio;

public class DordevexPlayRandomSoundOnAwake : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] SplashClips;

    void OnEnable()
    {
        int RandomNum = RandFuncs.RndRange(0, SplashClips.Length);
        audioSource.PlayOneShot(SplashClips[RandomNum]);
    }
  
}
