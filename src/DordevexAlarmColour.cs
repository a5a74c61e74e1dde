/*
 * Lets the player step through a list of alarm colour names with wrap-around. The label shows the
 * localized name, and the index is saved to PlayerPrefs under playerprefsName on every change.
 * Start restores a saved index if one exists.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class DordevexAlarmColour : MonoBehaviour
{

    public string[] AlarmColours = new string[] { "Red", "White", "Blue", "Light Blue", "Green", "Purple", "Pink", "Yellow", "Orange" };
    public string playerprefsName;
    public Text label;
    /// <summary>
    /// Index into AlarmColours; it stays 0 with the label untouched when no saved value exists.
    /// </summary>
    int selectedColour;

    // Use this for initialization
    void Start ()
    {
        if (PlayerPrefs.HasKey(playerprefsName))
        {
            selectedColour = PlayerPrefs.GetInt(playerprefsName);
            SetValue(selectedColour);
        }
    }

    public void ValueUp()
    {
        selectedColour++;
        // Wraps from the last colour back to the first; with the default nine colours, index 8
        // goes to 0.
        if (selectedColour > AlarmColours.Length - 1)
        {
            selectedColour = 0;
        }
        SetValue(selectedColour);
    }
    public void ValueDown()
    {
        selectedColour--;
        // Wraps from the first colour to the last; with nine colours, index 0 goes to 8.
        if (selectedColour < 0)
        {
            selectedColour = AlarmColours.Length - 1;
        }
        SetValue(selectedColour);
    }

    void SetValue(int colour)
    {
        // The English colour name is used as the localization key.
        label.text = ScriptLocalization.Get(AlarmColours[colour]);
        PlayerPrefs.SetInt(playerprefsName, colour);
    }
}
