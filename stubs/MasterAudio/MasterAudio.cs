// Stand-in for Master Audio: sounds played by name are kept in the order played (nothing is heard).
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static readonly List<string> Played = new List<string>();

        static MasterAudio() { Engine.Resetting += Played.Clear; }

        public static void PlaySound(string sType) => Played.Add(sType);
    }
}
