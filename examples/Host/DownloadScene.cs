using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    /// <summary>"Download": DordevexDownloadGame checks for the game's data file (it does not skip), then loads "Main Menu".</summary>
    public static class DownloadScene
    {
        public const string Name = "Download";

        public static void Build()
        {
            GameObject canvas = Obj("Canvas");
            canvas.Add<Canvas>();
            EnergyBar bar = Obj("Progress Bar", canvas).Add<EnergyBar>();
            Text info = Obj("Info Text", canvas).Add<Text>();
            Obj("Downloader").Add<DordevexDownloadGame>(d => { d.ProgressBar = bar; d.InfoText = info; d.nextScene = Menu; d.SkipToNextScene = false; });
        }
    }
}
