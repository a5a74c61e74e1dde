// Stand-in for Easy Save 2's web client (ES2Web) and its ES2.php server: the URL's query names the file
// (webfilename) and the tag (tag); the data are kept per file name and tag in es2web.json in the PlayerPrefs folder.
// Upload and Download are coroutines that finish on the next frame, as a web request would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class ES2Web
{
    readonly string fileName, tag;
    readonly Dictionary<string, JsonElement> downloaded = new Dictionary<string, JsonElement>();

    public string url { get; }
    public bool isDone { get; private set; }
    public bool isError { get; private set; }
    /// <summary>"05": the file or tag does not exist on the server; "08": the URL names no file.</summary>
    public string errorCode { get; private set; } = "";
    public string error { get; private set; } = "";

    public ES2Web(string url)
    {
        this.url = url;
        Dictionary<string, string> query = Query(url);
        query.TryGetValue("webfilename", out fileName);
        query.TryGetValue("tag", out tag);
    }

    static Dictionary<string, string> Query(string url)
    {
        var parts = new Dictionary<string, string>();
        int q = url.IndexOf('?');
        if (q < 0) return parts;
        foreach (string pair in url.Substring(q + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
            parts[key] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
        }
        return parts;
    }

    static string FilePath => Path.Combine(PlayerPrefs.Folder, "es2web.json");

    static Dictionary<string, Dictionary<string, JsonElement>> Read() =>
        File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(FilePath))
            : new Dictionary<string, Dictionary<string, JsonElement>>();

    void Fail(string code, string text)
    {
        isError = true;
        errorCode = code;
        error = text;
        Debug.LogWarning("ES2Web: " + text);
    }

    /// <summary>Saves the data under the URL's file name and tag.</summary>
    public IEnumerator Upload<T>(T data)
    {
        isDone = false; isError = false;
        yield return null;
        if (string.IsNullOrEmpty(fileName)) Fail("08", "No webfilename in the URL");
        else
        {
            Dictionary<string, Dictionary<string, JsonElement>> all = Read();
            if (!all.TryGetValue(fileName, out Dictionary<string, JsonElement> file)) all[fileName] = file = new Dictionary<string, JsonElement>();
            file[tag ?? ""] = JsonSerializer.SerializeToElement(data);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
        }
        isDone = true;
    }

    /// <summary>Fetches the URL's tag of the file, or the whole file when the URL names no tag.</summary>
    public IEnumerator Download()
    {
        isDone = false; isError = false;
        downloaded.Clear();
        yield return null;
        if (string.IsNullOrEmpty(fileName)) Fail("08", "No webfilename in the URL");
        else if (!Read().TryGetValue(fileName, out Dictionary<string, JsonElement> file)) Fail("05", "File " + fileName + " does not exist");
        else if (string.IsNullOrEmpty(tag)) foreach (KeyValuePair<string, JsonElement> e in file) downloaded[e.Key] = e.Value;
        else if (file.TryGetValue(tag, out JsonElement value)) downloaded[tag] = value;
        else Fail("05", "Tag " + tag + " does not exist in " + fileName);
        isDone = true;
    }

    /// <summary>Reads a downloaded tag.</summary>
    public T Load<T>(string tag)
    {
        if (!downloaded.TryGetValue(tag, out JsonElement value)) throw new KeyNotFoundException("ES2Web: tag " + tag + " was not downloaded");
        return value.Deserialize<T>();
    }

    public bool TagExists(string tag) => downloaded.ContainsKey(tag);
}
