// Stand-in for PoqXert's MessageBox: one box open at a time; a pressed button calls the box's method with its id.
using System;
using UnityEngine;

namespace PoqXert.MessageBox
{
    public enum MsgBoxButtons { OK, YES_NO }
    public enum MsgBoxStyle { Information, Question, Error }
    public enum DialogResult { OK, YES, NO }
    public delegate void DialogResultMethod(int id, DialogResult result);

    public static class MsgBox
    {
        /// <summary>The open box, for a host to read and answer.</summary>
        public sealed class Box
        {
            public int id;
            public string caption, message;
            public MsgBoxStyle style;
            public string[] buttons;
            internal DialogResult[] results;
            internal DialogResultMethod method;
        }

        public static Box Open { get; private set; }

        static MsgBox() { Engine.Resetting += () => Open = null; }

        public static void Show(int id, string message, string caption, MsgBoxButtons buttons, MsgBoxStyle style, DialogResultMethod method,
            bool modal = false, string btnOK = "", string btnNo = "", string btnCancel = "")
        {
            bool ok = buttons == MsgBoxButtons.OK;
            Open = new Box
            {
                id = id, caption = caption, message = message, style = style, method = method,
                buttons = ok ? new[] { Label(btnOK, "OK") } : new[] { Label(btnOK, "Yes"), Label(btnNo, "No") },
                results = ok ? new[] { DialogResult.OK } : new[] { DialogResult.YES, DialogResult.NO },
            };
        }

        static string Label(string text, string standard) => string.IsNullOrEmpty(text) ? standard : text;

        public static void Close() => Open = null;

        /// <summary>Presses a button of the open box, by its label or its result (OK, YES, NO); false if there is none.</summary>
        public static bool Press(string button)
        {
            Box box = Open;
            if (box == null) return false;
            int i = Array.FindIndex(box.buttons, b => b.Equals(button, StringComparison.OrdinalIgnoreCase));
            if (i < 0) i = Array.FindIndex(box.results, r => r.ToString().Equals(button, StringComparison.OrdinalIgnoreCase));
            if (i < 0) return false;
            try { box.method?.Invoke(box.id, box.results[i]); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }
    }
}
