// Stand-in for Combu's Issue Tracker add-on: an issue (bug report) saved on the Combu stand-in's server, with the
// logged-in user, if any.
using System;
using UnityEngine;

namespace Combu.Addons.IssueTracker
{
    public class Issue
    {
        public long id { get; private set; }
        public string title { get; set; }
        public string description { get; set; }

        public void Save(Action<bool, string> callback)
        {
            string t = title, d = description;
            long userId = CombuManager.localUser.authenticated ? CombuManager.localUser.id : 0;
            Server.Reply(() =>
            {
                if (string.IsNullOrEmpty(t)) { callback?.Invoke(false, "Title is required"); return; }
                Server.Data data = Server.Load();
                id = ++data.lastId;
                data.issues.Add(new Server.IssueEntry { id = id, title = t, description = d ?? "", userId = userId, date = DateTime.UtcNow });
                Server.Save(data);
                callback?.Invoke(true, string.Empty);
            });
        }
    }
}
