using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Plays Unity's part: registers the scenes, loads "Main Menu", runs frames and turns typed commands into input.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.Register();
            Engine.LoadScene("Main Menu");
            Engine.RunFrames(2);
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (!Commands.Run(line)) break;
            }
            PlayerPrefs.Save();
            return 0;
        }
    }
}
