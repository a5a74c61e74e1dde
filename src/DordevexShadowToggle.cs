/*
 * Sets quality level 1 when a UI Toggle is on and level 0 when it is off. It applies the current
 * state once in Start and again on each Toggled call. The numbers index the project's quality
 * level list.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexShadowToggle : MonoBehaviour
{
    public Toggle Toggle;

    void Start()
    {
        Toggle = gameObject.GetComponent<Toggle>();

        if (Toggle == null)
        {
            Debug.LogError("Error: No toggle attached to " + gameObject.name);
            return;
        }

        Toggled();
    }

    public void Toggled()
    {
        if (Toggle.isOn)
        {
            QualitySettings.SetQualityLevel(1);
        }
        else
        {
            QualitySettings.SetQualityLevel(0);
        }
    }
}
