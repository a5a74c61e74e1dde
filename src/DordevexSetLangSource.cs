/*
 * Refreshes the I2 localization sources on start, then loads NextSceneName after Delay seconds.
 * WaitForSeconds uses scaled time, so a lowered timeScale lengthens the wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using UnityEngine.SceneManagement;

public class DordevexSetLangSource : MonoBehaviour
{
    public string NextSceneName;
    public float Delay = 5;

    void Start()
    {
        LocalizationManager.UpdateSources();
        StartCoroutine(LoadNewLevel());
    }

    IEnumerator LoadNewLevel()
    {
        yield return new WaitForSeconds(Delay);
        SceneManager.LoadScene(NextSceneName);
    }
}
