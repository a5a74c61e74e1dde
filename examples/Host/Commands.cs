using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The typed commands, one a line. Each command but wait and quit is followed by one frame, as a real input
    /// would be seen on the next frame.
    /// </summary>
    public static class Commands
    {
        /// <summary>The commands by name; the parts of the host add theirs.</summary>
        public static readonly Dictionary<string, Action<string[]>> Handlers = new Dictionary<string, Action<string[]>>(StringComparer.OrdinalIgnoreCase)
        {
            { "wait", a => Engine.RunSeconds(float.Parse(a[0], CultureInfo.InvariantCulture)) },
            { "scene", a => { Engine.LoadScene(string.Join(" ", a)); Engine.RunFrames(1); } },
            { "call", a => { Call(a); Engine.RunFrames(1); } },
            { "show", a => Show() },
            { "click", a => { try { Click(Object(a[0])); Engine.RunFrames(1); } finally { Input.touchCount = 0; } } },
            { "type", a => { Object(a[0]).GetComponent<InputField>().Type(string.Join(" ", a.Skip(1))); Engine.RunFrames(1); } },
        };

        /// <summary>A click on a button, or on a toggle, which flips it: a touch on the screen for one frame.</summary>
        static void Click(GameObject go)
        {
            if (!go.activeInHierarchy) throw new ArgumentException(go.name + " is not shown");
            Input.touchCount = 1;
            Button button = go.GetComponent<Button>();
            if (button != null) button.Press();
            else (go.GetComponent<Toggle>() ?? throw new ArgumentException(go.name + " is neither a button nor a toggle")).Press();
        }

        /// <summary>The texts on screen: each active Text with its object's name.</summary>
        static IEnumerable<string> Texts()
            => UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.isActiveAndEnabled && t.text.Length > 0).Select(t => t.name + ": " + t.text);

        /// <summary>Lines that the show command prints, each from a part of the scene (texts, message box, ...).</summary>
        public static readonly List<Func<IEnumerable<string>>> ShowSources = new List<Func<IEnumerable<string>>> { Texts };

        /// <summary>Runs one line; false when the line asks to quit.</summary>
        public static bool Run(string line)
        {
            string[] words = Split(line);
            if (words.Length == 0 || words[0].StartsWith("#")) return true;
            if (words[0].Equals("quit", StringComparison.OrdinalIgnoreCase)) return false;
            if (!Handlers.TryGetValue(words[0], out Action<string[]> handler))
            {
                Console.WriteLine("Unknown command: " + words[0]);
                return true;
            }
            try { handler(words.Skip(1).ToArray()); }
            catch (Exception e) { Console.WriteLine("Command failed: " + (e.InnerException ?? e).Message); }
            return true;
        }

        /// <summary>Words split on spaces; "double quotes" keep a phrase together.</summary>
        static string[] Split(string line)
        {
            var words = new List<string>();
            var current = new System.Text.StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in line.Trim())
            {
                if (c == '"') { quoted = !quoted; any = true; }
                else if (c == ' ' && !quoted) { if (any) words.Add(current.ToString()); current.Clear(); any = false; }
                else { current.Append(c); any = true; }
            }
            if (any) words.Add(current.ToString());
            return words.ToArray();
        }

        /// <summary>The object called NAME; NAME#N is the N-th object of that name (shown ones first, in the order made).</summary>
        public static GameObject Object(string name)
        {
            Match nth = Regex.Match(name, @"^(.+)#(\d+)$");
            GameObject go = nth.Success ? Engine.FindInScene(nth.Groups[1].Value, int.Parse(nth.Groups[2].Value)) : Engine.FindInScene(name);
            return go ?? throw new ArgumentException("No object called " + name);
        }

        /// <summary>call NAME Component.Member [ARG ...]: calls a method (printing what it returns), or prints a field,
        /// or sets it when a value follows, as a scene's FSM or inspector event would.</summary>
        static void Call(string[] a)
        {
            GameObject go = Object(a[0]);
            string[] target = a[1].Split('.');
            object component = target[0] == "GameObject" ? go : go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == target[0])
                ?? throw new ArgumentException(a[0] + " has no " + target[0]);
            string[] args = a.Skip(2).ToArray();
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            MethodInfo method = component.GetType().GetMethods(all).FirstOrDefault(m => m.Name == target[1] && m.GetParameters().Length == args.Length);
            if (method != null)
            {
                object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
                object result = method.Invoke(component, values);
                if (method.ReturnType != typeof(void)) Console.WriteLine(Format(result));
                return;
            }
            FieldInfo field = component.GetType().GetField(target[1], all);
            PropertyInfo property = component.GetType().GetProperty(target[1], all);
            if ((field == null && property == null) || args.Length > 1) throw new ArgumentException(target[0] + " has no " + target[1] + " taking " + args.Length + " arguments");
            if (args.Length == 1)
            {
                if (field != null) field.SetValue(component, Convert(args[0], field.FieldType));
                else property.SetValue(component, Convert(args[0], property.PropertyType));
                return;
            }
            Console.WriteLine(Format(field != null ? field.GetValue(component) : property.GetValue(component)));
        }

        static string Format(object value)
        {
            if (value is float f) return f.ToString(CultureInfo.InvariantCulture);
            if (value is System.Collections.IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
            return value?.ToString() ?? "null";
        }

        static object Convert(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type == typeof(Type)) return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == text);
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(Vector3))
            {
                float[] v = text.Trim('(', ')').Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
            }
            if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                GameObject go = Object(text);
                return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
            }
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        static void Show()
        {
            Console.WriteLine("Scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            foreach (Func<IEnumerable<string>> source in ShowSources)
                foreach (string line in source()) Console.WriteLine(line);
        }
    }
}
