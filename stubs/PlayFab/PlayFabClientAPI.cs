// Stand-in for the PlayFab SDK's client API (PlayFabClientAPI, PlayFabSettings, PlayFabError): the local service
// (PlayFabService) answers each call when it is made, and its result or error comes back to the callback at the
// start of the next frame, as an answer over the network would (the game counts on that: a login sent from one
// Start is answered after the other scripts' Start have run). A login's session begins when its answer comes back
// and lasts as long as the program (or until the engine is reset).
using System;
using System.Collections.Generic;
using System.Text;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        /// <summary>The title that logins and registrations go to when their request names none.</summary>
        public static string TitleId;

        static PlayFabSettings() { Engine.Resetting += () => TitleId = null; }
    }

    public enum PlayFabErrorCode
    {
        Unknown = 1,
        Success = 0,
        InvalidParams = 1000,
        AccountNotFound = 1001,
        InvalidTitleId = 1004,
        EmailAddressNotAvailable = 1006,
        NameNotAvailable = 1058,
        NotAuthenticated = 1074,
        InvalidEmailOrPassword = 1142,
    }

    /// <summary>An error as the service answers it, handed to a call's error callback.</summary>
    public class PlayFabError
    {
        public string ApiEndpoint;
        public int HttpCode;
        public string HttpStatus;
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        /// <summary>Messages by request field, for invalid input; else null.</summary>
        public Dictionary<string, List<string>> ErrorDetails;
        public object CustomData;

        /// <summary>The endpoint and message, then one line "Field: message" for each detail.</summary>
        public string GenerateErrorReport()
        {
            var sb = new StringBuilder();
            sb.Append(ApiEndpoint).Append(": ");
            if (string.IsNullOrEmpty(ErrorMessage))
                sb.Append("Http Code: ").Append(HttpCode).Append("\nHttp Status: ").Append(HttpStatus).Append("\nError: ").Append(Error).Append('\n');
            else
                sb.Append(ErrorMessage);
            if (ErrorDetails != null)
                foreach (KeyValuePair<string, List<string>> pair in ErrorDetails)
                    foreach (string msg in pair.Value)
                        sb.Append('\n').Append(pair.Key).Append(": ").Append(msg);
            return sb.ToString();
        }

        public override string ToString() => GenerateErrorReport();
    }

    public static class PlayFabClientAPI
    {
        static readonly List<Action> answers = new List<Action>();

        static PlayFabClientAPI()
        {
            Engine.FrameStarting += Deliver;
            Engine.Resetting += () => answers.Clear();
        }

        public static bool IsClientLoggedIn() => PlayFabService.LoggedIn;

        public static void LoginWithEmailAddress(LoginWithEmailAddressRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            string title = null;
            Call("LoginWithEmailAddress", () => PlayFabService.LoginWithEmailAddress(request, title = PlayFabService.TitleOf(request.TitleId)),
                resultCallback, errorCallback, customData, r => PlayFabService.SignIn(title, r.PlayFabId));
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            string title = null;
            Call("LoginWithCustomID", () => PlayFabService.LoginWithCustomID(request, title = PlayFabService.TitleOf(request.TitleId)),
                resultCallback, errorCallback, customData, r => PlayFabService.SignIn(title, r.PlayFabId));
        }

        /// <summary>Makes the account and signs it in, as a login does.</summary>
        public static void RegisterPlayFabUser(RegisterPlayFabUserRequest request, Action<RegisterPlayFabUserResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            string title = null;
            Call("RegisterPlayFabUser", () => PlayFabService.RegisterPlayFabUser(request, title = PlayFabService.TitleOf(request.TitleId)),
                resultCallback, errorCallback, customData, r => PlayFabService.SignIn(title, r.PlayFabId));
        }

        public static void SendAccountRecoveryEmail(SendAccountRecoveryEmailRequest request, Action<SendAccountRecoveryEmailResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call("SendAccountRecoveryEmail", () => PlayFabService.SendAccountRecoveryEmail(request), resultCallback, errorCallback, customData);

        public static void GetPlayerCombinedInfo(GetPlayerCombinedInfoRequest request, Action<GetPlayerCombinedInfoResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call("GetPlayerCombinedInfo", () => PlayFabService.GetPlayerCombinedInfo(request), resultCallback, errorCallback, customData);

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call("UpdateUserTitleDisplayName", () => PlayFabService.UpdateUserTitleDisplayName(request), resultCallback, errorCallback, customData);

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call("UpdateUserData", () => PlayFabService.UpdateUserData(request), resultCallback, errorCallback, customData);

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call("GetUserData", () => PlayFabService.GetUserData(request), resultCallback, errorCallback, customData);

        public static void GetTitleNews(GetTitleNewsRequest request, Action<GetTitleNewsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call("GetTitleNews", () => PlayFabService.GetTitleNews(request), resultCallback, errorCallback, customData);

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call("UpdatePlayerStatistics", () => PlayFabService.UpdatePlayerStatistics(request), resultCallback, errorCallback, customData);

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call("GetLeaderboard", () => PlayFabService.GetLeaderboard(request), resultCallback, errorCallback, customData);

        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call("GetLeaderboardAroundPlayer", () => PlayFabService.GetLeaderboardAroundPlayer(request), resultCallback, errorCallback, customData);

        /// <summary>
        /// Runs the call on the service now and queues its answer for the next frame. Then the session starts (for a
        /// login), and one of the callbacks gets the answer. As in the SDK, an exception thrown by a callback is
        /// logged, not passed on.
        /// </summary>
        static void Call<T>(string api, Func<T> serve, Action<T> resultCallback, Action<PlayFabError> errorCallback, object customData, Action<T> onSuccess = null)
        {
            T result = default;
            PlayFabError error = null;
            try { result = serve(); }
            catch (PlayFabService.Failure f)
            {
                error = f.Error;
                error.ApiEndpoint = "/Client/" + api;
                error.CustomData = customData;
            }
            answers.Add(() =>
            {
                try
                {
                    if (error == null) { onSuccess?.Invoke(result); resultCallback?.Invoke(result); }
                    else errorCallback?.Invoke(error);
                }
                catch (Exception e) { Debug.LogException(e); }
            });
        }

        /// <summary>Hands back the answers to the calls made before this frame; calls made by callbacks wait for the next.</summary>
        static void Deliver()
        {
            if (answers.Count == 0) return;
            Action[] now = answers.ToArray();
            answers.Clear();
            foreach (Action a in now) a();
        }
    }
}
