// Stand-in for the PlayFab SDK's client models (PlayFab.ClientModels): the requests and results of the calls
// that the game makes, with the members that the game's scripts read or set.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    // ---- sign-in ----------------------------------------------------------------------------------------------

    public class LoginWithEmailAddressRequest
    {
        public string Email;
        public string Password;
        public string TitleId;
    }

    public class LoginWithCustomIDRequest
    {
        public string CustomId;
        /// <summary>Makes a new account when none has this custom id yet.</summary>
        public bool? CreateAccount;
        public string TitleId;
    }

    public class LoginResult
    {
        public string PlayFabId;
    }

    public class RegisterPlayFabUserRequest
    {
        public bool? RequireBothUsernameAndEmail;
        public string Email;
        public string Password;
        public string TitleId;
    }

    /// <summary>A registered player is signed in, as after a login.</summary>
    public class RegisterPlayFabUserResult
    {
        public string PlayFabId;
    }

    public class SendAccountRecoveryEmailRequest
    {
        public string Email;
        public string TitleId;
    }

    public class SendAccountRecoveryEmailResult
    {
    }

    // ---- the player -------------------------------------------------------------------------------------------

    public class GetPlayerCombinedInfoRequest
    {
        /// <summary>The player asked about; the signed-in player when null.</summary>
        public string PlayFabId;
        public GetPlayerCombinedInfoRequestParams InfoRequestParameters;
    }

    public class GetPlayerCombinedInfoRequestParams
    {
        public bool GetPlayerProfile;
        public bool GetUserVirtualCurrency;
    }

    public class GetPlayerCombinedInfoResult
    {
        public GetPlayerCombinedInfoResultPayload InfoResultPayload;
    }

    /// <summary>Only the parts that the request asked for are set; the others are null.</summary>
    public class GetPlayerCombinedInfoResultPayload
    {
        public PlayerProfileModel PlayerProfile;
        /// <summary>The balance of each of the title's virtual currencies, by code.</summary>
        public Dictionary<string, int> UserVirtualCurrency;
    }

    public class PlayerProfileModel
    {
        public string DisplayName;
    }

    public class UpdateUserTitleDisplayNameRequest
    {
        public string DisplayName;
    }

    public class UpdateUserTitleDisplayNameResult
    {
    }

    // ---- user data --------------------------------------------------------------------------------------------

    public class UpdateUserDataRequest
    {
        /// <summary>Values to write by key; a null value removes its key.</summary>
        public Dictionary<string, string> Data;
    }

    public class UpdateUserDataResult
    {
    }

    public class GetUserDataRequest
    {
        /// <summary>When set, the data comes back only if its version is greater than this.</summary>
        public uint? IfChangedFromDataVersion;
        /// <summary>The keys wanted; all of them when null.</summary>
        public List<string> Keys;
    }

    public class GetUserDataResult
    {
        public Dictionary<string, UserDataRecord> Data;
        /// <summary>The version of the player's data: one more for each update.</summary>
        public uint DataVersion;
    }

    public class UserDataRecord
    {
        public string Value;
        public DateTime LastUpdated;
    }

    // ---- title news -------------------------------------------------------------------------------------------

    public class GetTitleNewsRequest
    {
    }

    public class GetTitleNewsResult
    {
        /// <summary>The newest item first.</summary>
        public List<TitleNewsItem> News;
    }

    public class TitleNewsItem
    {
        public string Title;
        public DateTime Timestamp;
        public string Body;
    }

    // ---- statistics and leaderboards --------------------------------------------------------------------------

    public class UpdatePlayerStatisticsRequest
    {
        public List<StatisticUpdate> Statistics;
    }

    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
    }

    public class UpdatePlayerStatisticsResult
    {
    }

    public class GetLeaderboardRequest
    {
        /// <summary>At most 100; 10 when null.</summary>
        public int? MaxResultsCount;
        public string StatisticName;
    }

    public class GetLeaderboardResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
        /// <summary>When the statistic next resets (UTC); null for one that never resets.</summary>
        public DateTime? NextReset;
    }

    public class GetLeaderboardAroundPlayerRequest
    {
        /// <summary>At most 100; 10 when null.</summary>
        public int? MaxResultsCount;
        public string StatisticName;
    }

    public class GetLeaderboardAroundPlayerResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
        /// <summary>When the statistic next resets (UTC); null for one that never resets.</summary>
        public DateTime? NextReset;
    }

    public class PlayerLeaderboardEntry
    {
        public string DisplayName;
        /// <summary>The rank from 0, highest value first.</summary>
        public int Position;
        public int StatValue;
    }
}
