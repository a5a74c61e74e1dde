/*
 * Declares three public project ID string constants and an empty Start, so adding the component
 * has no runtime effect.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class UnityAnalyticsIntegration : MonoBehaviour {
    public const string FreeVersionID = "YOUR_FREE_VERSION_PROJECT_ID";
    public const string AndroidID = "YOUR_ANDROID_PROJECT_ID";  // Android
    public const string AppleVersion = "YOUR_APPLE_PROJECT_ID";


    void Start(){
	}
}
