using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using HutongGames.PlayMaker;
using Rewired;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// press KEY / release KEY: a keyboard key held down or let go (bound to actions by the input maps);
    /// axis NAME VALUE: an axis of the on-screen controls (the custom controller), as their sticks set it.
    /// stick NAME X Y: an on-screen joystick object's thumb moved (0 0 lets it go).
    /// show also prints the texts over objects and the flashed messages, and each FSM's active state and variables, and the global FSM variables.
    /// </summary>
    public static class InputCommands
    {
        public static void Register()
        {
            Commands.Handlers["press"] = a => Key(a[0], true);
            Commands.Handlers["release"] = a => Key(a[0], false);
            Commands.Handlers["axis"] = a =>
            {
                ReInput.controllers.GetCustomController(0).SetAxisValue(a[0], float.Parse(a[1], CultureInfo.InvariantCulture));
                Engine.RunFrames(1);
            };
            Commands.Handlers["stick"] = a =>
            {
                float x = float.Parse(a[1], CultureInfo.InvariantCulture), y = float.Parse(a[2], CultureInfo.InvariantCulture);
                GameObject stick = Commands.Object(a[0]);
                stick.GetComponent<ETCJoystick>()?.Move(x, y);
                stick.GetComponent<ControlFreak2.TouchJoystick>()?.Move(x, y);
                Engine.RunFrames(1);
            };
            if (!Commands.ShowSources.Contains(ShowFsms)) Commands.ShowSources.Add(ShowFsms);
            if (!Commands.ShowSources.Contains(ShowFlashes)) Commands.ShowSources.Add(ShowFlashes);
        }

        static void Key(string key, bool down)
        {
            ReInput.controllers.Keyboard.SetKey(key, down);
            Engine.RunFrames(1);
        }

        static IEnumerable<string> ShowFsms()
        {
            foreach (PlayMakerFSM fsm in Object.FindObjectsOfType<PlayMakerFSM>())
                yield return "FSM " + fsm.FsmName + " [" + fsm.ActiveStateName + "]: " + Variables(fsm.FsmVariables);
            if (FsmVariables.GlobalVariables.GetAllNamedVariables().Length > 0) yield return "Global variables: " + Variables(FsmVariables.GlobalVariables);
        }

        static IEnumerable<string> ShowFlashes()
            => bl_UHTUtils.GetHUDText.Shown().Select(t => "HUD: " + t).Concat(ScoreFlash.Shown.Select(t => "Flash: " + t));

        static string Variables(FsmVariables v) => string.Join(", ", v.GetAllNamedVariables().Select(x => x.Name + "=" + x));
    }
}
