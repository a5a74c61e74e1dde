/*
 * Mirrors a UI Toggle on this object to an integer PlayerPrefs key, restoring it in Awake and
 * writing 1 or 0 back whenever Toggled is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexSaveToggle : MonoBehaviour
{
    private Toggle Toggle;
    public string PlayerPrefsName;
    public bool DefaultOn;

    void Awake()
    {
        Toggle = gameObject.GetComponent<Toggle>();

        if (Toggle == null)
        {
            Debug.LogError("Error: No toggle attached to " + gameObject.name);
            return;
        }

        // On first run the key is seeded from DefaultOn, so later runs find a stored value; any
        // stored value other than 1 counts as off.
        if (!PlayerPrefs.HasKey(PlayerPrefsName))
        {
            if (DefaultOn)
            {
                PlayerPrefs.SetInt(PlayerPrefsName, 1);
                Toggle.isOn = true;
            }
            else
            {
                PlayerPrefs.SetInt(PlayerPrefsName, 0);
                Toggle.isOn = false;
            }
        }
        else if (PlayerPrefs.GetInt(PlayerPrefsName) == 1)
        {
            Toggle.isOn = true;
        }
        else
        {
            Toggle.isOn = false;
        }
    }

    public void Toggled()
    {
        if (Toggle.isOn)
        {
            PlayerPrefs.SetInt(PlayerPrefsName, 1);
        }
        else
        {
            PlayerPrefs.SetInt(PlayerPrefsName, 0);
        }
    }
}
