// Stand-in for the Combu server (its PHP web service and database): accounts, leaderboard scores and issues kept in
// one JSON file, combu.json, in the PlayerPrefs folder, so that they outlive a restart of the host; the news come
// from the data file Combu/news.json beside the program. Each request is answered at the start of the next frame,
// as a reply from the web would be.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace Combu
{
    internal static class Server
    {
        internal class Account
        {
            public long id { get; set; }
            public string userName { get; set; }
            public string passwordHash { get; set; }
            public string email { get; set; }
            public Dictionary<string, JsonElement> customData { get; set; } = new Dictionary<string, JsonElement>();
            /// <summary>The code of the last reset-password mail, until it is used.</summary>
            public string resetCode { get; set; }
        }

        internal class ScoreEntry
        {
            public string leaderboard { get; set; }
            public long userId { get; set; }
            public long value { get; set; }
            public DateTime date { get; set; }
        }

        internal class IssueEntry
        {
            public long id { get; set; }
            public string title { get; set; }
            public string description { get; set; }
            public long userId { get; set; }
            public DateTime date { get; set; }
        }

        internal class Data
        {
            public long lastId { get; set; }
            public List<Account> users { get; set; } = new List<Account>();
            public List<ScoreEntry> scores { get; set; } = new List<ScoreEntry>();
            public List<IssueEntry> issues { get; set; } = new List<IssueEntry>();
        }

        static readonly List<Action> replies = new List<Action>();

        static Server()
        {
            Engine.FrameStarting += AnswerReplies;
            Engine.Resetting += () => replies.Clear();
        }

        static string FilePath => Path.Combine(PlayerPrefs.Folder, "combu.json");

        /// <summary>The server's data as the file holds it now.</summary>
        internal static Data Load()
        {
            string path = FilePath;
            return File.Exists(path) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(path)) ?? new Data() : new Data();
        }

        internal static void Save(Data data) =>
            File.WriteAllText(FilePath, JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));

        /// <summary>Runs the reply at the start of the next frame.</summary>
        internal static void Reply(Action reply) => replies.Add(reply);

        static void AnswerReplies()
        {
            Action[] due = replies.ToArray();
            replies.Clear();
            foreach (Action reply in due)
            {
                try { reply(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static string Hash(string password) =>
            Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password ?? ""))).ToLowerInvariant();

        internal static Account Find(Data data, string userName) =>
            data.users.Find(u => string.Equals(u.userName, userName, StringComparison.OrdinalIgnoreCase));

        internal static Account Find(Data data, long id) => data.users.Find(u => u.id == id);

        // customData keeps numbers, strings, booleans; other values are kept as their text.
        internal static Dictionary<string, JsonElement> ToJson(Hashtable table)
        {
            var d = new Dictionary<string, JsonElement>();
            foreach (DictionaryEntry e in table)
            {
                object v = e.Value;
                if (!(v == null || v is string || v is bool || v is int || v is long || v is float || v is double || v is decimal || v is short || v is byte))
                    v = v.ToString();
                d[e.Key.ToString()] = JsonSerializer.SerializeToElement(v);
            }
            return d;
        }

        internal static Hashtable FromJson(Dictionary<string, JsonElement> d)
        {
            var table = new Hashtable();
            if (d == null) return table;
            foreach (KeyValuePair<string, JsonElement> e in d)
            {
                JsonElement v = e.Value;
                switch (v.ValueKind)
                {
                    case JsonValueKind.String: table[e.Key] = v.GetString(); break;
                    case JsonValueKind.Number:
                        if (v.TryGetInt32(out int i)) table[e.Key] = i;
                        else if (v.TryGetInt64(out long l)) table[e.Key] = l;
                        else table[e.Key] = v.GetDouble();
                        break;
                    case JsonValueKind.True: table[e.Key] = true; break;
                    case JsonValueKind.False: table[e.Key] = false; break;
                    case JsonValueKind.Null: table[e.Key] = null; break;
                    default: table[e.Key] = v.GetRawText(); break;
                }
            }
            return table;
        }
    }
}
