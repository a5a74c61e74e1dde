/*
 * At Start, mutes or unmutes this object's AudioSource from a PlayerPrefs flag. A stored 1 unmutes
 * and any other value mutes; with no key saved, the mute setting is left as it is.
 */
using UnityEngine;

public class DordevexAlarmSound : MonoBehaviour
{

    public string PlayerPrefsName;
    AudioSource audioSource;
    // Use this for initialization
    void Start ()
    {
        audioSource = GetComponent<AudioSource>();
        if(PlayerPrefs.HasKey(PlayerPrefsName))
        {
            if(PlayerPrefs.GetInt(PlayerPrefsName) == 1)
            {
                audioSource.mute = false;
            }
            else
            {
                audioSource.mute = true;
            }
        }
	}
}
