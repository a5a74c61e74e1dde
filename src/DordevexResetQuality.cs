/*
 * Runs once per device: when a stored quality level exists, sets it to level 0 and applies that at
 * once. The "QualityReset" flag stops it from running again.
 */
using UnityEngine;

public class DordevexResetQuality : MonoBehaviour {

    public string playerprefsName = "Quality Level";

    // Use this for initialization
    void Start () {
        if (PlayerPrefs.HasKey(playerprefsName) && !PlayerPrefs.HasKey("QualityReset"))
        {
            PlayerPrefs.SetInt("QualityReset", 1);
            PlayerPrefs.SetInt(playerprefsName, 0);
            QualitySettings.SetQualityLevel(0, true);
        }
            

	}
}
