// Stand-in for the Combu client (the game's account server client): the manager, its platform (log-in, log-out,
// leaderboard scores), users with their custom data, registration, password reset and news. The server's part is in
// Server.cs; every request is answered on the next frame, as the web service would answer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Combu
{
    /// <summary>The manager that a scene holds: it reaches the server when it starts (isInitialized on the next frame).</summary>
    public class CombuManager : MonoBehaviour
    {
        static CombuManager _instance;
        static CombuPlatform _platform;
        bool serverInfoLoaded;

        static CombuManager() { Engine.Resetting += () => { _instance = null; _platform = null; }; }

        public static CombuManager instance => _instance;
        public static CombuPlatform platform => _platform ??= new CombuPlatform();
        public static User localUser => platform.localUser;
        /// <summary>True once a manager in the scene has had the server's answer.</summary>
        public static bool isInitialized => _instance != null && _instance.serverInfoLoaded;
        public bool isAuthenticated => localUser.authenticated;

        void Awake()
        {
            if (_instance != null && _instance != this) { Destroy(gameObject); return; }
            _instance = this;
            DontDestroyOnLoad(gameObject);
            Server.Reply(() => { if (this) serverInfoLoaded = true; });
        }

        void OnDestroy() { if (_instance == this) _instance = null; }
    }

    public class CombuPlatform
    {
        /// <summary>The user logged in, else a user that is not (of the type of the last log-in).</summary>
        public User localUser { get; internal set; } = new User();

        /// <summary>Logs in: on success localUser becomes a T with the account's data.</summary>
        public void Authenticate<T>(string username, string password, Action<bool, string> callback) where T : User, new()
        {
            Server.Reply(() =>
            {
                Server.Data data = Server.Load();
                Server.Account account = string.IsNullOrEmpty(username) ? null : Server.Find(data, username);
                string error = null;
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password)) error = "Enter username and password";
                else if (account == null) error = "User not found";
                else if (account.passwordHash != Server.Hash(password)) error = "Wrong password";
                if (error != null) { callback?.Invoke(false, error); return; }

                T user = new T();
                user.Fill(account);
                user.authenticated = true;
                localUser = user;
                callback?.Invoke(true, string.Empty);
            });
        }

        /// <summary>Logs out at once: localUser becomes a user that is not logged in.</summary>
        public void Logout(Action callback)
        {
            localUser = (User)Activator.CreateInstance(localUser.GetType());
            callback?.Invoke();
        }

        /// <summary>A page (from 1) of the leaderboard's scores, highest first, ranked from 1.</summary>
        public void LoadScores(string leaderboardID, int page, int countPerPage, Action<IScore[]> callback)
        {
            Server.Reply(() =>
            {
                Server.Data data = Server.Load();
                List<Server.ScoreEntry> sorted = data.scores.Where(s => s.leaderboard == leaderboardID)
                    .OrderByDescending(s => s.value).ThenBy(s => s.date).ToList();
                int first = Math.Max(0, (Math.Max(1, page) - 1) * countPerPage);
                var scores = new List<IScore>();
                for (int i = first; i < sorted.Count && i < first + countPerPage; i++)
                {
                    Server.Account account = Server.Find(data, sorted[i].userId);
                    var user = new User();
                    if (account != null) { user.id = account.id; user.userName = account.userName; }
                    scores.Add(new Score { leaderboardID = leaderboardID, value = sorted[i].value, rank = i + 1, user = user, date = sorted[i].date });
                }
                callback?.Invoke(scores.ToArray());
            });
        }
    }

    public class User
    {
        /// <summary>0 until the account is made on the server.</summary>
        public long id { get; internal set; }
        public string userName { get; set; }
        /// <summary>Sent when set; the server never sends it back.</summary>
        public string password { get; set; }
        public string email { get; set; }
        public bool authenticated { get; internal set; }
        public Hashtable customData = new Hashtable();

        internal void Fill(Server.Account account)
        {
            id = account.id;
            userName = account.userName;
            email = account.email;
            customData = Server.FromJson(account.customData);
        }

        /// <summary>Makes the account when the user is new (id 0: registering, without logging in); else saves the
        /// logged-in user's email, password (when set) and custom data.</summary>
        public void Update(Action<bool, string> callback)
        {
            string name = userName, pass = password, mail = email;
            Dictionary<string, JsonElement> custom = Server.ToJson(customData);
            Server.Reply(() =>
            {
                Server.Data data = Server.Load();
                if (id == 0)
                {
                    string error = null;
                    if (string.IsNullOrEmpty(name)) error = "Username is required";
                    else if (string.IsNullOrEmpty(pass)) error = "Password is required";
                    else if (Server.Find(data, name) != null) error = "Username already in use";
                    if (error != null) { callback?.Invoke(false, error); return; }
                    var account = new Server.Account { id = ++data.lastId, userName = name, passwordHash = Server.Hash(pass), email = mail ?? "", customData = custom };
                    data.users.Add(account);
                    Server.Save(data);
                    id = account.id;
                    callback?.Invoke(true, string.Empty);
                    return;
                }
                Server.Account existing = Server.Find(data, id);
                if (existing == null) { callback?.Invoke(false, "User not found"); return; }
                if (!authenticated) { callback?.Invoke(false, "You are not logged in"); return; }
                if (!string.IsNullOrEmpty(mail)) existing.email = mail;
                if (!string.IsNullOrEmpty(pass)) existing.passwordHash = Server.Hash(pass);
                existing.customData = custom;
                Server.Save(data);
                callback?.Invoke(true, string.Empty);
            });
        }

        /// <summary>Mails the user a code for ChangePassword (no mail leaves: the code is logged and kept in the
        /// account's record in combu.json).</summary>
        public static void ResetPassword(string username, Action<bool, string> callback)
        {
            Server.Reply(() =>
            {
                Server.Data data = Server.Load();
                Server.Account account = string.IsNullOrEmpty(username) ? null : Server.Find(data, username);
                if (account == null) { callback?.Invoke(false, "User not found"); return; }
                if (string.IsNullOrEmpty(account.email)) { callback?.Invoke(false, "The user has no email address"); return; }
                account.resetCode = System.Security.Cryptography.RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
                Server.Save(data);
                Debug.Log("Combu: password reset code for " + account.userName + " mailed to " + account.email + ": " + account.resetCode);
                callback?.Invoke(true, string.Empty);
            });
        }

        /// <summary>Sets a new password with the code that ResetPassword mailed (the user by id, or by name when id is 0).</summary>
        public static void ChangePassword(long userId, string username, string resetCode, string newPassword, Action<bool, string> callback)
        {
            Server.Reply(() =>
            {
                Server.Data data = Server.Load();
                Server.Account account = userId > 0 ? Server.Find(data, userId) : string.IsNullOrEmpty(username) ? null : Server.Find(data, username);
                if (account == null) { callback?.Invoke(false, "User not found"); return; }
                if (string.IsNullOrEmpty(account.resetCode) || account.resetCode != resetCode) { callback?.Invoke(false, "Invalid reset code"); return; }
                if (string.IsNullOrEmpty(newPassword)) { callback?.Invoke(false, "Password is required"); return; }
                account.passwordHash = Server.Hash(newPassword);
                account.resetCode = null;
                Server.Save(data);
                callback?.Invoke(true, string.Empty);
            });
        }
    }

    public class Score : IScore
    {
        public string leaderboardID { get; set; }
        public long value { get; set; }
        public string userID => user == null ? "0" : user.id.ToString();
        public int rank { get; internal set; }
        public User user;
        public DateTime date;
    }

    /// <summary>News from the data file Combu/news.json beside the program, newest first.</summary>
    public class News
    {
        public long id { get; set; }
        public string subject { get; set; }
        public string message { get; set; }
        public DateTime date { get; set; }

        static string FilePath => Path.Combine(AppContext.BaseDirectory, "Combu", "news.json");

        /// <summary>Gives a page (from 1) of the news, the count of all news and of pages, and an error text
        /// (empty when there is none).</summary>
        public static void Load(int page, int countPerPage, Action<News[], int, int, string> callback)
        {
            Server.Reply(() =>
            {
                string path = FilePath;
                if (!File.Exists(path)) { callback?.Invoke(new News[0], 0, 0, "News not available"); return; }
                List<News> all = JsonSerializer.Deserialize<List<News>>(File.ReadAllText(path)).OrderByDescending(n => n.date).ToList();
                int per = Math.Max(1, countPerPage);
                News[] shown = all.Skip((Math.Max(1, page) - 1) * per).Take(per).ToArray();
                callback?.Invoke(shown, all.Count, (all.Count + per - 1) / per, string.Empty);
            });
        }
    }
}
