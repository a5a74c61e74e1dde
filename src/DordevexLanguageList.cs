/*
 * Lists every language from the I2 localization manager in a UIWidgets ListView, selects the one
 * saved under "I2 Language" (English otherwise), and sets the current language when an item is
 * chosen. Start clears and refills the list and calls UpdateItems before it selects the default,
 * so the search runs over the fresh DataSource.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using UIWidgets;

public class DordevexLanguageList : MonoBehaviour
{
    public ListView ObjectListview;

    public List<string> LanguagesList = new List<string>();

    string DefaultLanguage = "English";

    // Use this for initialization
    void Start()
    {

        ObjectListview.Clear();

        LanguagesList = LocalizationManager.GetAllLanguages(true);

        for (int i = 0; i < LanguagesList.Count; i++)
        {
            ObjectListview.Add(LanguagesList[i]);

        }

        ObjectListview.UpdateItems();

        SelectDefaultLanguage();

    }

    void SelectDefaultLanguage()
    {

        // Check to see if language is saved in playerprefs
        if (PlayerPrefs.HasKey("I2 Language"))
        {
            DefaultLanguage = PlayerPrefs.GetString("I2 Language");

        }

        Debug.Log(ObjectListview.DataSource.Count);
        // Each DataSource string is compared to the saved name; only the first match is selected,
        // and nothing is selected if none matches.
        for (int i = 0; i < ObjectListview.DataSource.Count; i++)
        {

            Debug.Log(ObjectListview.DataSource[i]);
            if (ObjectListview.DataSource[i] == DefaultLanguage)
            {

                // Set the default Language
                ObjectListview.Select(i);

                // Stop Loop
                break;
            }
        }
    }



    /// <summary>
    /// The language name arrives with the call, so LanguagesList is not consulted here.
    /// </summary>
    public void Selected(int index, string Lang)
    {
        LocalizationManager.CurrentLanguage = Lang;
    }

}
