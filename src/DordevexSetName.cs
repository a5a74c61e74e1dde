/*
 * Prefills NameField from PlayerPrefs when a name is stored, and UpdateName saves the field's text
 * as it is, empty text included.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexSetName : MonoBehaviour
{
    public InputField NameField;
    public string PlayerNameKey = "Player Name";

    void Start()
    {
        if (PlayerPrefs.HasKey(PlayerNameKey))
        {
            NameField.text = PlayerPrefs.GetString(PlayerNameKey);
        }
    }

    public void UpdateName()
    {
        PlayerPrefs.SetString(PlayerNameKey, NameField.text);
    }
}
