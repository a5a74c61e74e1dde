/*
 * Quits the application when its OnClick handler is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexQuitGame : MonoBehaviour
{


    public void OnClick()
    {
        Application.Quit();
    }
}
