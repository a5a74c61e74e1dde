using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts from an empty engine, empty PlayerPrefs in a temporary folder and the host's scenes.
    /// </summary>
    public abstract class GameTest
    {
        static readonly string prefsFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("GAME_PREFS_DIR", prefsFolder);
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            Scenes.Register();
        }

        /// <summary>Loads a host scene and runs a frame, so Start has run.</summary>
        protected static void Load(string scene)
        {
            Engine.LoadScene(scene);
            Engine.RunFrames(1);
        }

        protected static T Find<T>(string name) => Engine.FindInScene(name).GetComponent<T>();
    }
}
