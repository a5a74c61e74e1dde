/*
 * Fills a month dropdown and an hour dropdown with localized labels, where index 0 of each means
 * real time. Process stores the chosen pair in PlayerPrefs under Key as "month,hour" indices.
 * Start resets the stored value to "0,0" on every load, so a choice is only kept if Process runs
 * after it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class DordevexSetFishingTime : MonoBehaviour
{
    public Dropdown MonthDropdown;
    public Dropdown HourDropdown;
    public string[] MonthStrings = { "Real Time", "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };
    List<string> Months;
    List<string> Hours;
    public string Key = "StartTime";
    int MaxDays;

    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetString(Key, "0,0");

        Months = new List<string>();
        Hours = new List<string>();

        // Index 0 holds the real-time option and items 1 to 23 carry their own hour, so each later
        // index matches its hour.
        for (int i = 0; i < 24; i++)
        {
            if (i == 0)
            {
                Hours.Add(ScriptLocalization.Get("Real Time"));
            }
            else
            {
                Hours.Add(i.ToString());
            }
        }

        HourDropdown.ClearOptions();
        HourDropdown.AddOptions(Hours);

        // MonthStrings entries serve as localization keys; with the default array, index 1 is
        // January and index 12 is December.
        for (int i = 0; i < MonthStrings.Length; i++)
        {
            Months.Add(ScriptLocalization.Get(MonthStrings[i]));
        }

        MonthDropdown.ClearOptions();
        MonthDropdown.AddOptions(Months);

        Debug.Log(PlayerPrefs.GetString(Key));
    }

    public void Process()
    {
        // Stores dropdown indices, not labels, so the value does not depend on language; for
        // example, March at hour 14 gives "3,14".
        PlayerPrefs.SetString(Key, MonthDropdown.value + "," + HourDropdown.value);
    }
}
