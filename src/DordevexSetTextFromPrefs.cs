/*
 * On start, copies the PlayerPrefs string under Key into the Text on this object, leaving the text
 * unchanged when the key is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexSetTextFromPrefs : MonoBehaviour
{
    public string Key;
    private Text text;
    
    void Start()
    {
        text = GetComponent<Text>();

        if (PlayerPrefs.HasKey(Key))
        {
            text.text = PlayerPrefs.GetString(Key);
        }
    }
}
