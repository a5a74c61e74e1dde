// Stand-in for the Google Play OBB downloader (the device and the store): the game's data file (main.*.obb) is on the
// device when it is in the folder that the environment variable GAME_OBB_DIR names; the store's download copies it
// there from the folder that GAME_OBB_STORE_DIR names.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class GooglePlayDownloader
{
    static string Setting(string name)
    {
        string v = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(v) ? null : v;
    }

    static string MainFile(string dir) =>
        dir != null && Directory.Exists(dir) ? Directory.GetFiles(dir, "main.*.obb").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault() : null;

    /// <summary>The device's folder for the data file (GAME_OBB_DIR), else null.</summary>
    public static string GetExpansionFilePath() => Setting("GAME_OBB_DIR");

    /// <summary>The data file's path when it is in that folder, else null.</summary>
    public static string GetMainOBBPath(string expansionFilePath) => MainFile(expansionFilePath);

    /// <summary>The store's download: copies the data file from GAME_OBB_STORE_DIR into GAME_OBB_DIR, when the store holds it.</summary>
    public static void FetchOBB()
    {
        string device = GetExpansionFilePath();
        string source = MainFile(Setting("GAME_OBB_STORE_DIR"));
        if (device == null || source == null)
        {
            Debug.LogWarning("GooglePlayDownloader: the data file could not be downloaded");
            return;
        }
        Directory.CreateDirectory(device);
        File.Copy(source, Path.Combine(device, Path.GetFileName(source)), true);
    }
}
