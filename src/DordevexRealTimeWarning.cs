/*
 * Shows WarningObject unless the stored start time is "0,0", which selects live weather.
 */
using UnityEngine;

public class DordevexRealTimeWarning : MonoBehaviour
{
    public GameObject WarningObject;
    public string Key = "StartTime";

    public void Process()
    {
        if (PlayerPrefs.GetString(Key) != "0,0") {

            WarningObject.SetActive(true);

        }
    }
}
