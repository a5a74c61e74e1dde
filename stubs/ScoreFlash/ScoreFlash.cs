// Stand-in for the ScoreFlash asset: messages flashed on screen are kept with their time, and a message shows for
// two seconds of game time (nothing is drawn).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class ScoreFlash
{
    static readonly List<(string text, float at)> messages = new List<(string, float)>();

    static ScoreFlash() { Engine.Resetting += messages.Clear; }

    public static void Push(object message) => messages.Add((message.ToString(), Time.time));

    public static IEnumerable<string> Shown => messages.Where(m => Time.time - m.at < 2f).Select(m => m.text);
}
