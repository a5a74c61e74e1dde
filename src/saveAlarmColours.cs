/*
 * Writes default colour indices for three alarm slots to PlayerPrefs, but only when the Alarm 1
 * Colour key is absent.
 */
using UnityEngine;

public class saveAlarmColours : MonoBehaviour {

	// Use this for initialization
	void Start () {

        if (!PlayerPrefs.HasKey("Alarm 1 Colour"))
        {
            PlayerPrefs.SetInt("Alarm 1 Colour", 4);
            PlayerPrefs.SetInt("Alarm 2 Colour", 2);
            PlayerPrefs.SetInt("Alarm 3 Colour", 0);
        }

	}

}
