// Stand-in for the screenshot asset (a device's photo album): a saved screenshot is a blank one-pixel placeholder
// image written into <album> under the folder that the environment variable GAME_PHOTOS_DIR names (else "Photos" in
// the PlayerPrefs folder); OnScreenshotSaved gets its path.
using System;
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
    const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC";

    public static event Action<string> OnScreenshotSaved;

    public static void SaveScreenshot(string fileName, string albumName)
    {
        string root = Environment.GetEnvironmentVariable("GAME_PHOTOS_DIR");
        if (string.IsNullOrEmpty(root)) root = Path.Combine(PlayerPrefs.Folder, "Photos");
        string folder = Path.Combine(root, albumName);
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, fileName + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".png");
        File.WriteAllBytes(path, Convert.FromBase64String(BlankPng));
        OnScreenshotSaved?.Invoke(path);
    }
}
