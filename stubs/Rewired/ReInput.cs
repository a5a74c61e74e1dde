// Stand-in for Rewired's input manager: ReInput with its players, controllers and time; the Player, whose actions
// take their values from the controller elements bound to them in the maps of the enabled categories; the player's
// input behaviour; and input events. Input is read once a frame, at its start. A host or a test sets the players
// and maps up, as the Rewired Input Manager in a scene holds them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public enum UpdateLoopType { Update }
    public enum InputActionEventType { ButtonJustPressed, ButtonJustReleased }
    public enum MouseOtherAxisMode { Analog, Digital }
    public enum MouseXYAxisMode { Analog, Digital }
    public enum MouseXYAxisDeltaCalc { Pixel, Screen }

    public struct InputActionEventData { }

    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();
        public static readonly ControllerHelper controllers = new ControllerHelper();
        public static readonly TimeHelper time = new TimeHelper();

        static ReInput()
        {
            Engine.FrameStarting += () =>
            {
                foreach (Controller c in controllers.all.ToArray()) c.Read(time.unscaledTime);
                foreach (Player p in players.all.ToArray()) p.Read();
            };
            Engine.Resetting += () => { players.Clear(); controllers.Clear(); };
        }

        public sealed class PlayerHelper
        {
            public const int SystemPlayerId = 9999999;
            internal readonly List<Player> all = new List<Player> { new Player(SystemPlayerId, "System") };

            public IList<Player> Players => all.Where(p => p.id != SystemPlayerId).ToList();
            public IList<Player> AllPlayers => all.ToList();
            public int playerCount => all.Count - 1;
            public int allPlayerCount => all.Count;
            public Player GetPlayer(int playerId) => all.FirstOrDefault(p => p.id == playerId);

            /// <summary>Set-up: a player with the next id (the system player stays last).</summary>
            public Player AddPlayer(string name)
            {
                Player p = new Player(all.Count - 1, name);
                all.Insert(all.Count - 1, p);
                return p;
            }
            internal void Clear() => all.RemoveAll(p => p.id != SystemPlayerId);
        }

        public sealed class ControllerHelper
        {
            internal readonly List<Controller> all = new List<Controller> { new Keyboard() };

            public Keyboard Keyboard => (Keyboard)all[0];
            public IList<Joystick> Joysticks => all.OfType<Joystick>().ToList();
            public int joystickCount => Joysticks.Count;
            public IList<CustomController> CustomControllers => all.OfType<CustomController>().ToList();
            public int customControllerCount => CustomControllers.Count;
            public CustomController GetCustomController(int controllerId) => GetController(ControllerType.Custom, controllerId) as CustomController;
            public Controller GetController(ControllerType controllerType, int controllerId) => all.FirstOrDefault(c => c.type == controllerType && c.id == controllerId);

            /// <summary>Set-up: connects a joystick or a custom controller, with the next id of its type.</summary>
            public T Add<T>(T controller) where T : Controller
            {
                controller.id = all.Count(c => c.type == controller.type);
                all.Add(controller);
                return controller;
            }
            internal void Clear() { all.Clear(); all.Add(new Keyboard()); }
        }

        public sealed class TimeHelper { public float unscaledTime => Time.unscaledTime; }
    }

    /// <summary>Settings of how a player's input is read; the buttons' double-press speed is the default of the
    /// double-press queries on the player's controllers.</summary>
    public sealed class InputBehavior
    {
        public float buttonDeadZone = 0.5f, buttonDoublePressSpeed = 0.3f, buttonDownBuffer, buttonShortPressTime = 0.25f,
            buttonShortPressExpiresIn, buttonLongPressTime = 1f, buttonLongPressExpiresIn, digitalAxisGravity = 3f,
            digitalAxisSensitivity = 3f, joystickAxisSensitivity = 1f, customControllerAxisSensitivity = 1f,
            mouseXYAxisSensitivity = 1f, mouseOtherAxisSensitivity = 1f;
        public bool digitalAxisSimulation = true, digitalAxisSnap = true, digitalAxisInstantReverse;
        public MouseXYAxisMode mouseXYAxisMode;
        public MouseXYAxisDeltaCalc mouseXYAxisDeltaCalc;
        public MouseOtherAxisMode mouseOtherAxisMode;
    }

    public sealed class Player
    {
        sealed class Binding { public string category, action; public Element element; public float scale; }
        sealed class Handler { public Action<InputActionEventData> callback; public InputActionEventType type; public string action; }

        readonly List<Binding> bindings = new List<Binding>();
        readonly List<Handler> handlers = new List<Handler>();
        readonly HashSet<string> disabled = new HashSet<string>();
        Dictionary<string, float> values = new Dictionary<string, float>(), prev = new Dictionary<string, float>();

        public int id { get; }
        public string name { get; }
        public readonly InputBehavior inputBehavior = new InputBehavior();
        public readonly ControllerHelper controllers;

        internal Player(int id, string name)
        {
            this.id = id;
            this.name = name;
            controllers = new ControllerHelper(this);
        }

        /// <summary>Set-up: binds a controller's element (a key, a button or an axis) to an action in a map category;
        /// a negative scale makes a key push an axis action below zero.</summary>
        public void Map(string category, Controller controller, string element, string action, float scale = 1f)
        {
            Element e = controller is Keyboard k ? k.Key(element) : controller.Find(element) ?? throw new ArgumentException(controller.name + " has no " + element);
            bindings.Add(new Binding { category = category, action = action, element = e, scale = scale });
            controller.player = controller.player ?? this;
        }

        float Value(Dictionary<string, float> d, string action) => d.TryGetValue(action, out float v) ? v : 0f;
        public bool GetButton(string actionName) => Value(values, actionName) != 0f;
        public bool GetButtonDown(string actionName) => GetButton(actionName) && Value(prev, actionName) == 0f;
        public bool GetButtonUp(string actionName) => !GetButton(actionName) && Value(prev, actionName) != 0f;
        public float GetAxis(string actionName) => Value(values, actionName);

        public void AddInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType, string actionName)
            => handlers.Add(new Handler { callback = callback, type = eventType, action = actionName });
        public void RemoveInputEventDelegate(Action<InputActionEventData> callback) => handlers.RemoveAll(h => h.callback == callback);

        /// <summary>Each action takes the strongest value of its bindings in enabled categories; then the events are sent,
        /// also to a callback whose object was destroyed, until it is removed.</summary>
        internal void Read()
        {
            prev = values;
            values = new Dictionary<string, float>();
            foreach (Binding b in bindings)
            {
                float v = disabled.Contains(b.category) ? 0f : b.element.cal.value * b.scale;
                if (!values.TryGetValue(b.action, out float old) || Math.Abs(v) > Math.Abs(old)) values[b.action] = v;
            }
            foreach (Handler h in handlers.ToArray())
            {
                bool fire = h.type == InputActionEventType.ButtonJustPressed ? GetButtonDown(h.action) : GetButtonUp(h.action);
                if (!fire) continue;
                try { h.callback(new InputActionEventData()); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }

        public sealed class ControllerHelper
        {
            public readonly MapHelper maps;
            internal ControllerHelper(Player player) { maps = new MapHelper(player); }
        }

        public sealed class MapHelper
        {
            readonly Player player;
            internal MapHelper(Player player) { this.player = player; }
            public void SetMapsEnabled(bool state, string categoryName)
            {
                if (state) player.disabled.Remove(categoryName); else player.disabled.Add(categoryName);
            }
        }
    }
}
