// Stand-in for the PlayerPrefsX helper: arrays and bools kept in PlayerPrefs. Arrays are strings of their items
// joined by '|' (bools as 1 and 0), so another script may move them with PlayerPrefs.GetString and SetString.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    const char Separator = '|';

    static string[] Items(string key)
    {
        string s = PlayerPrefs.GetString(key, "");
        return s.Length == 0 ? new string[0] : s.Split(Separator);
    }

    public static bool SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); return true; }

    public static bool SetIntArray(string key, int[] intArray) { PlayerPrefs.SetString(key, string.Join(Separator, intArray.Select(i => i.ToString(CultureInfo.InvariantCulture)))); return true; }
    public static int[] GetIntArray(string key) => Items(key).Select(s => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0).ToArray();

    public static bool SetBoolArray(string key, bool[] boolArray) { PlayerPrefs.SetString(key, string.Join(Separator, boolArray.Select(b => b ? "1" : "0"))); return true; }
    public static bool[] GetBoolArray(string key) => Items(key).Select(s => s == "1").ToArray();

    public static bool SetStringArray(string key, string[] stringArray) { PlayerPrefs.SetString(key, string.Join(Separator, stringArray)); return true; }
    public static string[] GetStringArray(string key) => Items(key);
}
