/*
 * Fills the uGUI Dropdown on this GameObject with every language the I2 localization manager
 * reports. It then preselects the language saved under the "I2 Language" PlayerPrefs key, or
 * English, and applies the entry the player picks. Start builds the dropdown options and
 * LanguagesList from the same call, so an option's index matches the list index that Selected
 * uses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class DordevexLanguageDropdown : MonoBehaviour
{
    Dropdown LanguageDropDown;
    DordevexPlayfab PlayFab;

    public List<string> LanguagesList = new List<string>();

    string DefaultLanguage = "English";

    // Use this for initialization
    void Start()
    {
        PlayFab = FindObjectOfType<DordevexPlayfab>();

        LanguageDropDown = GetComponent<Dropdown>();

        // Replacing the options with an empty list drops any entries set in the Inspector, so
        // option 0 is the first language from GetAllLanguages.
        LanguageDropDown.options = new List<Dropdown.OptionData>();

        LanguagesList = LocalizationManager.GetAllLanguages(true);

        LanguageDropDown.AddOptions(LanguagesList);

        SelectDefaultLanguage();

    }

    void SelectDefaultLanguage()
    {

        // Check to see if language is saved in playerprefs
        if (PlayerPrefs.HasKey("I2 Language"))
        {
            DefaultLanguage = PlayerPrefs.GetString("I2 Language");

        }

        // Matches by exact option text; if no option matches, the dropdown keeps its current
        // value.
        for (int i = 0; i < LanguageDropDown.options.Count; i++)
        {
            if (LanguageDropDown.options[i].text == DefaultLanguage)
            {

                // Set the default Language
                LanguageDropDown.value = i;

                // Stop Loop
                break;
            }
        }
    }

    public void Selected(int index)
    {
        // The index is the dropdown value, which lines up with LanguagesList because both were
        // filled in the same order in Start.
        LocalizationManager.CurrentLanguage = LanguagesList[index];
        Debug.Log("Set Language to: " + LanguagesList[index]);

        // Refresh Venue List with new translations
        PlayFab.ReadTitleNews();

    }
}
