/*
 * Opens the configured Url with the system's default handler when OpenUrl is called, for example
 * from a UI button.
 */
using UnityEngine;

public class DordevexOpenUrl : MonoBehaviour {
    public string Url;

    public void OpenUrl() {
        Application.OpenURL(Url);
    }
}
