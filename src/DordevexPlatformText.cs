/*
 * Sets the login help label when the object wakes, choosing the message from the runtime platform:
 * Android, iPhone or anything else.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexPlatformText : MonoBehaviour
{
    public Text InfoLabel;
    /// <summary>
    /// The Android and Apple messages are editable fields. The two matching branches below copy
    /// them into the label.
    /// </summary>
    public string AndroidText = "Please enter your name or log in with Facebook.\n\nYou can also log in to Google Play Games to see leaderboards and back up your game progress.";
    public string AppleText = "Please enter your name or log in with Facebook.\n\nYou can also log in to Game Center to see leaderboards and back up your game progress.";

    private void Awake()
    {
        //Change platform text depending on platform
        if (Application.platform == RuntimePlatform.Android)
        {
            InfoLabel.text = AndroidText;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            InfoLabel.text = AppleText;
        }
        else
        {
            // Other platforms, the editor included, get a fixed string with the Android wording,
            // so edits to AndroidText do not reach this branch.
            InfoLabel.text = "Please enter your name or log in with Facebook.\n\nYou can also log in to Google Play Games to see leaderboards and back up your game progress.";
        }
    }
}
