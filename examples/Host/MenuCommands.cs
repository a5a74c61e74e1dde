/*
 * Adds the "answer" and "select" commands and a show source for the menu libraries. "answer"
 * presses the open message box's button whose label is all the arguments joined by spaces.
 * "select" sets a list view's selection or, when the object has no list view, a dropdown's value.
 * The show lines report the open message box, the UI elements shown, notifications, each list view
 * with its selected item in brackets, the shop message and the coin funds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DoozyUI;
using PoqXert.MessageBox;
using UIWidgets;
using UnityEngine;

namespace Host
{
    /// <summary>The commands and show lines of the menu libraries: the message box, list views, UI elements,
    /// notifications, the shop's message and the coins.</summary>
    public static class MenuCommands
    {
        public static void Register()
        {
            Commands.Handlers["answer"] = a =>
            {
                // When Press fails, the message says whether no box is open or the label matched
                // no button. A frame runs in either case.
                if (!MsgBox.Press(string.Join(" ", a))) Console.WriteLine(MsgBox.Open == null ? "No message box is open" : "The message box has no button " + string.Join(" ", a));
                Engine.RunFrames(1);
            };
            Commands.Handlers["select"] = a =>
            {
                GameObject go = Commands.Object(a[0]);
                ListView list = go.GetComponent<ListView>();
                if (list != null) list.Select(int.Parse(a[1], CultureInfo.InvariantCulture));
                else (go.GetComponent<UnityEngine.UI.Dropdown>() ?? throw new ArgumentException(a[0] + " has neither a list view nor a dropdown")).value = int.Parse(a[1], CultureInfo.InvariantCulture);
                Engine.RunFrames(1);
            };
            // The Contains check stops repeated Register calls from adding Lines twice.
            if (!Commands.ShowSources.Contains(Lines)) Commands.ShowSources.Add(Lines);
        }

        static IEnumerable<string> Lines()
        {
            MsgBox.Box box = MsgBox.Open;
            if (box != null) yield return "Message box " + box.id + " (" + box.style + "): " + box.caption + " - " + box.message + " " + string.Join(" ", box.buttons.Select(b => "[" + b + "]"));
            // Ordinal sorting keeps this line the same whatever order the names come in.
            if (UIManager.VisibleNames.Any()) yield return "UI elements shown: " + string.Join(", ", UIManager.VisibleNames.OrderBy(n => n, StringComparer.Ordinal));
            foreach (var n in UIManager.Notifications) yield return "Notification: " + n.title + " - " + n.message;
            foreach (ListView list in UnityEngine.Object.FindObjectsOfType<ListView>())
                yield return "List " + list.name + ": " + string.Join(", ", list.DataSource.Select((s, i) => i == list.SelectedIndex ? "[" + s + "]" : s));
            if (SIS.ShopManager.Message != null) yield return "Shop message: " + SIS.ShopManager.Message;
            // The coins line is printed every time, even when nothing else is shown.
            yield return "Coins: " + SIS.DBManager.GetFunds("coins");
        }
    }
}
