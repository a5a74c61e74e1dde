/*
 * Keeps one instance alive across scene loads and pushes three PlayerPrefs strings to PlayFab user
 * data: species records, purchase data and trophies. Each SaveData call also raises a local save
 * counter before the request is sent. A failed request is shown as a DoozyUI notification on
 * PopupGameObject, with the error report machine-translated from English first when the current
 * language is not English.
 */
using System.Collections.Generic;
using UnityEngine;
using DoozyUI;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using I2.Loc;

public class DordevexSaveData : MonoBehaviour
{
    public bool DoLog;
    private static DordevexSaveData scriptInstance;
    public GameObject PopupGameObject;

    void Awake()
    {
        // Keep this object when a new scene is loaded
        DontDestroyOnLoad(this);

        //Destroy any other instances of this script in the scene
        if (scriptInstance == null)
        {
            // The first instance to wake claims the static slot; any later copy, such as one in a
            // scene loaded afterwards, removes its whole GameObject.
            scriptInstance = this;
        }
        else
        {
            Debug.Log(string.Format("Found another instance of {0}, destroying this one...", name));
            DestroyObject(gameObject);
        }
    }

    public void SaveData()
    {
        // GetInt returns 0 when the key is missing, so the first save stores 1; the counter rises
        // even if the request that follows fails.
        int saveToBackendNumber = PlayerPrefs.GetInt("saveNumber");
        saveToBackendNumber += 1;
        PlayerPrefs.SetInt("saveNumber", saveToBackendNumber);

        // The values are read from PlayerPrefs at call time, and a missing key is sent as an empty
        // string.
        var request = new UpdateUserDataRequest
        {
            Data = new Dictionary<string, string>
            {
                { "personalRecords", PlayerPrefs.GetString("Species Records") },
                { "purchaseData", PlayerPrefs.GetString("data") },
                { "trophies", PlayerPrefs.GetString("Trophies") }
        }
        };

        PlayFabClientAPI.UpdateUserData(request, (result) =>
        {
            Debug.Log("Successfully updated user data");
        },
        (error) =>
        {
            Debug.Log(error.ErrorDetails);
            // Contains rather than equality means regional codes such as en-US also take the
            // untranslated branch.
            if (!LocalizationManager.CurrentLanguageCode.Contains("en"))
            {
                // The translation finishes through the TranslateErrorMessage callback, which shows
                // the same notification with the translated text.
                I2.Loc.GoogleTranslation.Translate(error.GenerateErrorReport(), "en", LocalizationManager.CurrentLanguageCode, TranslateErrorMessage);
            }
            else
            {
                UIManager.ShowNotification(PopupGameObject, 0, true, I2.Loc.ScriptLocalization.Get("Error"), error.GenerateErrorReport(), null);
            }
        });
    }

    private void TranslateErrorMessage(string result)
    {
        UIManager.ShowNotification(PopupGameObject, 0, true, I2.Loc.ScriptLocalization.Get("Error"), result, null);
    }
}
