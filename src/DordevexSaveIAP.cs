/*
 * Returns to the menu scene, first pushing a cloud save only if the purchase data in PlayerPrefs
 * has changed since Start took its snapshot. DordevexSaveData must already exist when Start runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DordevexSaveIAP : MonoBehaviour
{
    public bool DoLog;
    public string sceneName = "Main Menu";
    private string dataBackup;
    private DordevexSaveData saveData;

    void Start()
    {
        dataBackup = PlayerPrefs.GetString("data");
        saveData = FindObjectOfType<DordevexSaveData>();
    }

    public void Clicked()
    {
        if (dataBackup != PlayerPrefs.GetString("data"))
        {
            // SaveData only starts the request, and the scene load goes ahead at once; the saving
            // object survives the load because it is kept across scenes.
            saveData.SaveData();
            SceneManager.LoadScene(sceneName);
        }
        else
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
