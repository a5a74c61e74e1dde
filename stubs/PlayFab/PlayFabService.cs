// Part of the PlayFab stand-in: the service itself. Each title's players (email, password hash, custom ids,
// display name, user data with its version, virtual currencies) and statistics are kept in one JSON file,
// playfab.json in the PlayerPrefs folder, read and written on each call so that they outlive the program. The
// title's settings (news, virtual currencies, how each statistic adds up, when it resets and the prizes at a
// reset) come from Title.json beside this file, built into the assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    internal static class PlayFabService
    {
        // ---- what is kept ---------------------------------------------------------------------------------------

        internal class StoreFile { public Dictionary<string, TitleData> Titles { get; set; } = new Dictionary<string, TitleData>(); }

        internal class TitleData
        {
            public List<Account> Players { get; set; } = new List<Account>();
            public Dictionary<string, Statistic> Statistics { get; set; } = new Dictionary<string, Statistic>();
        }

        internal class Account
        {
            public string PlayFabId { get; set; }
            public string Email { get; set; }
            public string PasswordSalt { get; set; }
            public string PasswordHash { get; set; }
            public List<string> CustomIds { get; set; } = new List<string>();
            public string DisplayName { get; set; }
            public DateTime Created { get; set; }
            public DateTime? LastLogin { get; set; }
            public uint DataVersion { get; set; }
            public Dictionary<string, DataValue> Data { get; set; } = new Dictionary<string, DataValue>();
            public Dictionary<string, int> VirtualCurrency { get; set; } = new Dictionary<string, int>();
        }

        internal class DataValue { public string Value { get; set; } public DateTime LastUpdated { get; set; } }

        /// <summary>A statistic's current version: the values since its last reset.</summary>
        internal class Statistic
        {
            public int Version { get; set; }
            public DateTime PeriodStart { get; set; }
            public Dictionary<string, Score> Values { get; set; } = new Dictionary<string, Score>();
        }

        internal class Score { public int Value { get; set; } public DateTime Updated { get; set; } }

        // ---- the title's settings -------------------------------------------------------------------------------

        internal class TitleSettings
        {
            public List<NewsItem> News { get; set; } = new List<NewsItem>();
            /// <summary>Each currency's code and the balance that a new player starts with.</summary>
            public Dictionary<string, int> VirtualCurrencies { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, StatisticSettings> Statistics { get; set; } = new Dictionary<string, StatisticSettings>();
            /// <summary>For a statistic not named in Statistics.</summary>
            public StatisticSettings OtherStatistics { get; set; } = new StatisticSettings();
        }

        internal class NewsItem { public DateTime Timestamp { get; set; } public string Title { get; set; } public string Body { get; set; } }

        internal class StatisticSettings
        {
            /// <summary>Last, Min, Max or Sum: how a new value joins the player's value.</summary>
            public string Aggregation { get; set; } = "Last";
            /// <summary>Never, Hour, Day, Week (Monday 00:00 UTC) or Month (the 1st, 00:00 UTC).</summary>
            public string Reset { get; set; } = "Never";
            /// <summary>At a reset, one of each currency goes to the player ranked first, second, ... in that order.</summary>
            public List<string> Prizes { get; set; } = new List<string>();
        }

        static TitleSettings settings;
        static TitleSettings Settings
        {
            get
            {
                if (settings == null)
                {
                    using Stream s = typeof(PlayFabService).Assembly.GetManifestResourceStream("PlayFab.Title.json");
                    settings = JsonSerializer.Deserialize<TitleSettings>(s, new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
                }
                return settings;
            }
        }

        static StatisticSettings SettingsOf(string statistic) =>
            Settings.Statistics.TryGetValue(statistic, out StatisticSettings s) ? s : Settings.OtherStatistics;

        // ---- session, clock and hooks for tests -----------------------------------------------------------------

        static string sessionTitle, sessionPlayer;

        /// <summary>The service's clock (UTC); a test may set it to move through resets (Engine.Reset puts it back).</summary>
        internal static Func<DateTime> Clock = () => DateTime.UtcNow;
        /// <summary>The addresses that account recovery emails were sent to, since the start.</summary>
        internal static readonly List<string> RecoveryEmailsSent = new List<string>();

        static PlayFabService()
        {
            Engine.Resetting += () => { sessionTitle = sessionPlayer = null; RecoveryEmailsSent.Clear(); Clock = () => DateTime.UtcNow; };
        }

        internal static bool LoggedIn => sessionPlayer != null;

        /// <summary>Forgets every title's players and statistics, and signs out.</summary>
        internal static void DeleteAll()
        {
            if (File.Exists(FilePath)) File.Delete(FilePath);
            sessionTitle = sessionPlayer = null;
        }

        static DateTime Now => DateTime.SpecifyKind(Clock(), DateTimeKind.Utc);

        // ---- the file -------------------------------------------------------------------------------------------

        static string FilePath => Path.Combine(PlayerPrefs.Folder, "playfab.json");

        static StoreFile Load()
        {
            string path = FilePath;
            return File.Exists(path) ? JsonSerializer.Deserialize<StoreFile>(File.ReadAllText(path)) : new StoreFile();
        }

        static void Save(StoreFile store)
        {
            string path = FilePath, temp = path + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(temp, path, true);
        }

        /// <summary>Runs a change on the title's data and writes the file.</summary>
        static T Change<T>(string titleId, Func<TitleData, T> change)
        {
            StoreFile store = Load();
            if (!store.Titles.TryGetValue(titleId, out TitleData title)) store.Titles[titleId] = title = new TitleData();
            // A statistic starts a new period, and gives out its prizes, only when some call
            // reaches this title's data after the period has ended. The real service resets on its
            // own schedule, whether or not any call is made.
            bool reset = ResetStatistics(title);
            T result;
            try { result = change(title); }
            catch (Failure) { if (reset) Save(store); throw; }
            Save(store);
            return result;
        }

        /// <summary>Reads the title's data; the file is written only when a statistic has reset.</summary>
        static T Read<T>(string titleId, Func<TitleData, T> read)
        {
            StoreFile store = Load();
            if (!store.Titles.TryGetValue(titleId, out TitleData title)) title = new TitleData();
            else if (ResetStatistics(title)) Save(store);
            return read(title);
        }

        // ---- errors ---------------------------------------------------------------------------------------------

        internal class Failure : Exception
        {
            public readonly PlayFabError Error;
            public Failure(PlayFabError error) : base(error.ErrorMessage) { Error = error; }
        }

        static Failure Fail(PlayFabErrorCode code, string message, int http = 400, string status = "BadRequest") =>
            new Failure(new PlayFabError { Error = code, ErrorMessage = message, HttpCode = http, HttpStatus = status });

        static Failure InvalidParams(string field, string message) =>
            new Failure(new PlayFabError
            {
                Error = PlayFabErrorCode.InvalidParams, ErrorMessage = "Invalid input parameters", HttpCode = 400, HttpStatus = "BadRequest",
                ErrorDetails = new Dictionary<string, List<string>> { { field, new List<string> { message } } },
            });

        static Failure UserNotFound() => Fail(PlayFabErrorCode.AccountNotFound, "User not found");

        /// <summary>The title that a login or registration goes to: the request's, else PlayFabSettings.TitleId.</summary>
        internal static string TitleOf(string requestTitle)
        {
            string id = string.IsNullOrEmpty(requestTitle) ? PlayFabSettings.TitleId : requestTitle;
            if (string.IsNullOrEmpty(id)) throw Fail(PlayFabErrorCode.InvalidTitleId, "Must have PlayFabSettings.TitleId set to call this method");
            return id;
        }

        static void RequireLogin()
        {
            if (!LoggedIn) throw Fail(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method", 401, "Unauthorized");
        }

        /// <summary>The signed-in player's account in the title's data.</summary>
        static Account Me(TitleData title)
        {
            Account a = title.Players.Find(p => p.PlayFabId == sessionPlayer);
            if (a == null) throw Fail(PlayFabErrorCode.NotAuthenticated, "The session's player no longer exists", 401, "Unauthorized");
            return a;
        }

        static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        static void CheckEmail(string email)
        {
            if (string.IsNullOrEmpty(email)) throw InvalidParams("Email", "The Email field is required.");
            if (!EmailPattern.IsMatch(email)) throw InvalidParams("Email", "Email address is not valid.");
        }

        // ---- accounts -------------------------------------------------------------------------------------------

        static string NewId(TitleData title)
        {
            string id;
            do id = Convert.ToHexString(RandomNumberGenerator.GetBytes(8));
            while (title.Players.Exists(p => p.PlayFabId == id));
            return id;
        }

        static string Hash(string salt, string password) =>
            Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(salt + password)));

        static Account NewAccount(TitleData title)
        {
            var a = new Account { PlayFabId = NewId(title), Created = Now };
            foreach (KeyValuePair<string, int> c in Settings.VirtualCurrencies) a.VirtualCurrency[c.Key] = c.Value;
            title.Players.Add(a);
            return a;
        }

        static Account FindByEmail(TitleData title, string email) =>
            title.Players.Find(p => string.Equals(p.Email, email, StringComparison.OrdinalIgnoreCase));

        /// <summary>Starts the client's session, once the answer to a login or registration has come back.</summary>
        internal static void SignIn(string titleId, string playFabId)
        {
            sessionTitle = titleId;
            sessionPlayer = playFabId;
        }

        internal static LoginResult LoginWithEmailAddress(LoginWithEmailAddressRequest request, string titleId)
        {
            CheckEmail(request.Email);
            if (string.IsNullOrEmpty(request.Password)) throw InvalidParams("Password", "The Password field is required.");
            return Change(titleId, title =>
            {
                Account a = FindByEmail(title, request.Email) ?? throw UserNotFound();
                if (Hash(a.PasswordSalt, request.Password) != a.PasswordHash)
                    throw Fail(PlayFabErrorCode.InvalidEmailOrPassword, "Invalid email address or password");
                a.LastLogin = Now;
                return new LoginResult { PlayFabId = a.PlayFabId };
            });
        }

        internal static LoginResult LoginWithCustomID(LoginWithCustomIDRequest request, string titleId)
        {
            if (string.IsNullOrEmpty(request.CustomId)) throw InvalidParams("CustomId", "The CustomId field is required.");
            return Change(titleId, title =>
            {
                Account a = title.Players.Find(p => p.CustomIds.Contains(request.CustomId));
                if (a == null)
                {
                    if (request.CreateAccount != true) throw UserNotFound();
                    a = NewAccount(title);
                    a.CustomIds.Add(request.CustomId);
                }
                a.LastLogin = Now;
                return new LoginResult { PlayFabId = a.PlayFabId };
            });
        }

        internal static RegisterPlayFabUserResult RegisterPlayFabUser(RegisterPlayFabUserRequest request, string titleId)
        {
            CheckEmail(request.Email);
            if (request.Password == null || request.Password.Length < 6 || request.Password.Length > 100)
                throw InvalidParams("Password", "Password must be between 6 and 100 characters.");
            return Change(titleId, title =>
            {
                if (FindByEmail(title, request.Email) != null)
                    throw new Failure(new PlayFabError
                    {
                        Error = PlayFabErrorCode.EmailAddressNotAvailable, ErrorMessage = "Email address not available", HttpCode = 400, HttpStatus = "BadRequest",
                        ErrorDetails = new Dictionary<string, List<string>> { { "Email", new List<string> { "Email address already exists." } } },
                    });
                Account a = NewAccount(title);
                a.Email = request.Email;
                a.PasswordSalt = Convert.ToHexString(RandomNumberGenerator.GetBytes(8));
                a.PasswordHash = Hash(a.PasswordSalt, request.Password);
                a.LastLogin = Now;
                return new RegisterPlayFabUserResult { PlayFabId = a.PlayFabId };
            });
        }

        internal static SendAccountRecoveryEmailResult SendAccountRecoveryEmail(SendAccountRecoveryEmailRequest request)
        {
            string titleId = TitleOf(request.TitleId);
            CheckEmail(request.Email);
            Account a = Read(titleId, title => FindByEmail(title, request.Email)) ?? throw UserNotFound();
            // Only the address is recorded, so that a test can read it back; no email is sent,
            // whereas the real service mails a recovery link to the player.
            RecoveryEmailsSent.Add(a.Email);
            return new SendAccountRecoveryEmailResult();
        }

        internal static GetPlayerCombinedInfoResult GetPlayerCombinedInfo(GetPlayerCombinedInfoRequest request)
        {
            RequireLogin();
            if (request.InfoRequestParameters == null) throw InvalidParams("InfoRequestParameters", "The InfoRequestParameters field is required.");
            return Read(sessionTitle, title =>
            {
                Account a = string.IsNullOrEmpty(request.PlayFabId) ? Me(title) : title.Players.Find(p => p.PlayFabId == request.PlayFabId) ?? throw UserNotFound();
                var payload = new GetPlayerCombinedInfoResultPayload();
                if (request.InfoRequestParameters.GetPlayerProfile)
                    payload.PlayerProfile = new PlayerProfileModel { DisplayName = a.DisplayName };
                if (request.InfoRequestParameters.GetUserVirtualCurrency)
                {
                    payload.UserVirtualCurrency = new Dictionary<string, int>();
                    foreach (KeyValuePair<string, int> c in Settings.VirtualCurrencies)
                        payload.UserVirtualCurrency[c.Key] = a.VirtualCurrency.TryGetValue(c.Key, out int v) ? v : c.Value;
                }
                return new GetPlayerCombinedInfoResult { InfoResultPayload = payload };
            });
        }

        internal static UpdateUserTitleDisplayNameResult UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request)
        {
            RequireLogin();
            string name = request.DisplayName;
            if (name == null || name.Length < 3 || name.Length > 25)
                throw InvalidParams("DisplayName", "The field DisplayName must be a string with a minimum length of 3 and a maximum length of 25.");
            return Change(sessionTitle, title =>
            {
                Account me = Me(title);
                if (title.Players.Exists(p => p != me && string.Equals(p.DisplayName, name, StringComparison.OrdinalIgnoreCase)))
                    throw Fail(PlayFabErrorCode.NameNotAvailable, "Name not available");
                me.DisplayName = name;
                return new UpdateUserTitleDisplayNameResult();
            });
        }

        // ---- user data ------------------------------------------------------------------------------------------

        internal static UpdateUserDataResult UpdateUserData(UpdateUserDataRequest request)
        {
            RequireLogin();
            if (request.Data != null && request.Data.Keys.Any(string.IsNullOrWhiteSpace))
                throw InvalidParams("Data", "Keys may not be null or empty.");
            return Change(sessionTitle, title =>
            {
                Account me = Me(title);
                DateTime now = Now;
                if (request.Data != null)
                    foreach (KeyValuePair<string, string> kv in request.Data)
                    {
                        string key = kv.Key.Trim();
                        if (kv.Value == null) me.Data.Remove(key);
                        else me.Data[key] = new DataValue { Value = kv.Value, LastUpdated = now };
                    }
                me.DataVersion++;
                return new UpdateUserDataResult();
            });
        }

        internal static GetUserDataResult GetUserData(GetUserDataRequest request)
        {
            RequireLogin();
            return Read(sessionTitle, title =>
            {
                Account me = Me(title);
                var result = new GetUserDataResult { Data = new Dictionary<string, UserDataRecord>(), DataVersion = me.DataVersion };
                if (request.IfChangedFromDataVersion.HasValue && me.DataVersion <= request.IfChangedFromDataVersion.Value) return result;
                foreach (KeyValuePair<string, DataValue> kv in me.Data)
                    if (request.Keys == null || request.Keys.Contains(kv.Key))
                        result.Data[kv.Key] = new UserDataRecord { Value = kv.Value.Value, LastUpdated = kv.Value.LastUpdated };
                return result;
            });
        }

        // ---- title news -----------------------------------------------------------------------------------------

        internal static GetTitleNewsResult GetTitleNews(GetTitleNewsRequest request)
        {
            RequireLogin();
            return new GetTitleNewsResult
            {
                News = Settings.News.OrderByDescending(n => n.Timestamp).Take(10)
                    .Select(n => new TitleNewsItem { Title = n.Title, Body = n.Body, Timestamp = DateTime.SpecifyKind(n.Timestamp, DateTimeKind.Utc) })
                    .ToList(),
            };
        }

        // ---- statistics and leaderboards ------------------------------------------------------------------------

        /// <summary>The start of the reset period that holds the time, or null for a statistic that never resets.</summary>
        static DateTime? PeriodStart(string reset, DateTime t)
        {
            switch (reset)
            {
                case "Hour": return new DateTime(t.Year, t.Month, t.Day, t.Hour, 0, 0, DateTimeKind.Utc);
                case "Day": return new DateTime(t.Year, t.Month, t.Day, 0, 0, 0, DateTimeKind.Utc);
                case "Week": return new DateTime(t.Year, t.Month, t.Day, 0, 0, 0, DateTimeKind.Utc).AddDays(-(((int)t.DayOfWeek + 6) % 7));
                case "Month": return new DateTime(t.Year, t.Month, 1, 0, 0, 0, DateTimeKind.Utc);
                default: return null;
            }
        }

        static DateTime? NextReset(string statistic)
        {
            string reset = SettingsOf(statistic).Reset;
            // Computed from the stub's Clock, which a test may move, rather than from the server's
            // time as in the real service.
            DateTime? start = PeriodStart(reset, Now);
            if (start == null) return null;
            switch (reset)
            {
                case "Hour": return start.Value.AddHours(1);
                case "Day": return start.Value.AddDays(1);
                case "Week": return start.Value.AddDays(7);
                default: return start.Value.AddMonths(1);
            }
        }

        /// <summary>Highest value first; of equal values, the one reached first.</summary>
        static List<KeyValuePair<string, Score>> Ranked(Statistic s) =>
            s.Values.OrderByDescending(v => v.Value.Value).ThenBy(v => v.Value.Updated).ThenBy(v => v.Key, StringComparer.Ordinal).ToList();

        /// <summary>Starts a new version of each statistic whose reset time has passed, giving its prizes first.</summary>
        static bool ResetStatistics(TitleData title)
        {
            bool any = false;
            foreach (KeyValuePair<string, Statistic> kv in title.Statistics)
            {
                StatisticSettings cfg = SettingsOf(kv.Key);
                DateTime? start = PeriodStart(cfg.Reset, Now);
                Statistic s = kv.Value;
                if (start == null || s.PeriodStart == start.Value) continue;
                List<KeyValuePair<string, Score>> ranked = Ranked(s);
                for (int i = 0; i < cfg.Prizes.Count && i < ranked.Count; i++)
                {
                    Account winner = title.Players.Find(p => p.PlayFabId == ranked[i].Key);
                    if (winner == null) continue;
                    string code = cfg.Prizes[i];
                    int balance = winner.VirtualCurrency.TryGetValue(code, out int v) ? v : (Settings.VirtualCurrencies.TryGetValue(code, out int d) ? d : 0);
                    winner.VirtualCurrency[code] = balance + 1;
                }
                s.Values.Clear();
                s.Version++;
                s.PeriodStart = start.Value;
                any = true;
            }
            return any;
        }

        internal static UpdatePlayerStatisticsResult UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request)
        {
            RequireLogin();
            if (request.Statistics == null || request.Statistics.Count == 0) throw InvalidParams("Statistics", "The Statistics field is required.");
            if (request.Statistics.Any(u => string.IsNullOrEmpty(u.StatisticName))) throw InvalidParams("StatisticName", "The StatisticName field is required.");
            return Change(sessionTitle, title =>
            {
                Account me = Me(title);
                DateTime now = Now;
                foreach (StatisticUpdate u in request.Statistics)
                {
                    StatisticSettings cfg = SettingsOf(u.StatisticName);
                    if (!title.Statistics.TryGetValue(u.StatisticName, out Statistic s))
                        title.Statistics[u.StatisticName] = s = new Statistic { PeriodStart = PeriodStart(cfg.Reset, now) ?? default };
                    int value = u.Value;
                    if (s.Values.TryGetValue(me.PlayFabId, out Score old))
                    {
                        switch (cfg.Aggregation)
                        {
                            case "Sum": value = old.Value + u.Value; break;
                            case "Max": value = Math.Max(old.Value, u.Value); break;
                            case "Min": value = Math.Min(old.Value, u.Value); break;
                        }
                        if (value == old.Value) continue;
                    }
                    s.Values[me.PlayFabId] = new Score { Value = value, Updated = now };
                }
                return new UpdatePlayerStatisticsResult();
            });
        }

        static int MaxResults(int? requested)
        {
            int max = requested ?? 10;
            if (max < 0 || max > 100) throw InvalidParams("MaxResultsCount", "The field MaxResultsCount must be between 0 and 100.");
            return max;
        }

        static PlayerLeaderboardEntry Entry(TitleData title, string playFabId, int value, int position) =>
            new PlayerLeaderboardEntry { DisplayName = title.Players.Find(p => p.PlayFabId == playFabId)?.DisplayName, StatValue = value, Position = position };

        internal static GetLeaderboardResult GetLeaderboard(GetLeaderboardRequest request)
        {
            RequireLogin();
            if (string.IsNullOrEmpty(request.StatisticName)) throw InvalidParams("StatisticName", "The StatisticName field is required.");
            int max = MaxResults(request.MaxResultsCount);
            return Read(sessionTitle, title =>
            {
                var board = new List<PlayerLeaderboardEntry>();
                if (title.Statistics.TryGetValue(request.StatisticName, out Statistic s))
                {
                    List<KeyValuePair<string, Score>> ranked = Ranked(s);
                    for (int i = 0; i < ranked.Count && i < max; i++) board.Add(Entry(title, ranked[i].Key, ranked[i].Value.Value, i));
                }
                return new GetLeaderboardResult { Leaderboard = board, NextReset = NextReset(request.StatisticName) };
            });
        }

        /// <summary>
        /// The entries around the signed-in player, the player in the middle where the board allows. A player with no
        /// value yet is ranked last, with 0.
        /// </summary>
        internal static GetLeaderboardAroundPlayerResult GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request)
        {
            RequireLogin();
            if (string.IsNullOrEmpty(request.StatisticName)) throw InvalidParams("StatisticName", "The StatisticName field is required.");
            int max = MaxResults(request.MaxResultsCount);
            return Read(sessionTitle, title =>
            {
                Account me = Me(title);
                List<KeyValuePair<string, Score>> ranked = title.Statistics.TryGetValue(request.StatisticName, out Statistic s)
                    ? Ranked(s) : new List<KeyValuePair<string, Score>>();
                if (!ranked.Exists(v => v.Key == me.PlayFabId)) ranked.Add(new KeyValuePair<string, Score>(me.PlayFabId, new Score()));
                int mine = ranked.FindIndex(v => v.Key == me.PlayFabId);
                int first = Math.Max(0, Math.Min(mine - max / 2, ranked.Count - max));
                var board = new List<PlayerLeaderboardEntry>();
                for (int i = first; i < ranked.Count && i < first + max; i++) board.Add(Entry(title, ranked[i].Key, ranked[i].Value.Value, i));
                return new GetLeaderboardAroundPlayerResult { Leaderboard = board, NextReset = NextReset(request.StatisticName) };
            });
        }
    }
}
