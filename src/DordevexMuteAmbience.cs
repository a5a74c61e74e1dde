/*
 * Remembers the ambience mixer volume in PlayerPrefs. On Start it either restores that volume or
 * mutes the ambience, according to the "Ambience Sounds" setting.
 */
using UnityEngine;
using UnityEngine.Audio;

public class DordevexMuteAmbience : MonoBehaviour {

    public AudioMixer AmbienceMixer;
    public float StartingVol;


    void Awake() {
        // On the very first run the mixer's current value is saved, so later runs restore the same
        // level even after muting.
        if (!PlayerPrefs.HasKey("AmbienceVolume")) {
            AmbienceMixer.GetFloat("AmbienceVolume", out StartingVol);
            PlayerPrefs.SetFloat("AmbienceVolume", StartingVol);
        }
        else {
            StartingVol = PlayerPrefs.GetFloat("AmbienceVolume", StartingVol);
        }
    }

    // Use this for initialization
    void Start() {
        // GetInt returns 0 for a missing key, so when no setting has been saved the ambience is
        // muted.
        if (PlayerPrefs.GetInt("Ambience Sounds") == 1) {
            Debug.Log("Setting Ambience Level to full");
            AmbienceMixer.SetFloat("AmbienceVolume", StartingVol);
        }
        else if (PlayerPrefs.GetInt("Ambience Sounds") == 0) {
            Debug.Log("Setting Ambience Level to zero");
            // -80 dB is the lowest level an audio mixer group accepts, which silences it.
            AmbienceMixer.SetFloat("AmbienceVolume", -80f);
        }
    }
}
