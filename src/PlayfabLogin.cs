/*
 * On Start, sets the PlayFab title ID and logs in with a fixed custom ID, creating the account if
 * none exists. The outcome reaches only the Unity console, through the two callbacks.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public class PlayfabLogin : MonoBehaviour {

    public PlayfabLogin() {

    }

	public void Start()
    {
		PlayFabSettings.TitleId = "YOUR_PLAYFAB_TITLE_ID";
        var request = new LoginWithCustomIDRequest { CustomId = "GettingStartedGuide", CreateAccount = true};
        // Returns at once, and one of the two handlers runs when the response arrives.
        PlayFabClientAPI.LoginWithCustomID(request, OnLoginSuccess, OnLoginFailure);

    }

    private void OnLoginSuccess(LoginResult result)
    {
        Debug.Log("Congratulations, you made your first successful API call!");
    }

    private void OnLoginFailure(PlayFabError error)
    {
        Debug.LogWarning("Something went wrong with your first API call.  :(");
        Debug.LogError("Here's some debug information:");
        Debug.LogError(error.GenerateErrorReport());
    }
}
