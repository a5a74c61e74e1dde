// Stand-in for Rewired's controllers: the keyboard, joysticks and custom controllers with their buttons and axes.
// Each element keeps the history that the queries read: this frame's and the last frame's value (calibrated and
// raw), when it last was active and inactive, since when it has been in its current state, and the gap between its
// last two presses for double presses. Values given by the device or a script are read at the start of each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public enum ControllerType { Keyboard = 0, Mouse = 1, Joystick = 2, Custom = 20 }

    /// <summary>One value's history (an element's calibrated or raw value).</summary>
    internal sealed class Track
    {
        public float value, prev, lastActive, lastInactive, since, lastChanged;

        public void Read(float v, float now)
        {
            prev = value;
            value = v;
            if ((v != 0f) != (prev != 0f)) since = now;
            if (v != prev) lastChanged = now;
            if (v != 0f) lastActive = now; else lastInactive = now;
        }
        public bool Down => value != 0f && prev == 0f;
        public float TimeActive(float now) => value != 0f ? now - since : 0f;
        public float TimeInactive(float now) => value != 0f ? 0f : now - since;
    }

    internal sealed class Element
    {
        public readonly string name;
        public readonly int id;
        public float input, lastDown = float.NegativeInfinity, pressGap = float.PositiveInfinity;
        public readonly Track cal = new Track(), raw = new Track();
        public Element(string name, int id) { this.name = name; this.id = id; }

        public void Read(float deadZone, float now)
        {
            raw.Read(input, now);
            cal.Read(Math.Abs(input) < deadZone ? 0f : input, now);
            if (cal.Down) { pressGap = now - lastDown; lastDown = now; }
        }
    }

    public class Controller
    {
        internal static readonly Element none = new Element("", -1);
        internal readonly List<Element> buttons = new List<Element>();
        internal Player player;
        int nextId;

        public int id { get; internal set; }
        public string name { get; }
        public ControllerType type { get; }

        internal Controller(ControllerType type, string name, string[] buttonNames)
        {
            this.type = type;
            this.name = name;
            foreach (string b in buttonNames) AddElement(buttons, b);
        }

        internal Element AddElement(List<Element> list, string elementName)
        {
            Element e = new Element(elementName, nextId++);
            list.Add(e);
            return e;
        }
        internal virtual IEnumerable<Element> Elements => buttons;
        internal virtual float deadZoneOf => 0f;
        internal Element Find(string elementName) => Elements.FirstOrDefault(e => string.Equals(e.name, elementName, StringComparison.OrdinalIgnoreCase));
        internal void Read(float now) { foreach (Element e in Elements) e.Read(deadZoneOf, now); }

        /// <summary>Set-up: the element identifier id of a named button or axis (-1 if none).</summary>
        public int IdOf(string elementName) => Find(elementName)?.id ?? -1;

        static float Now => ReInput.time.unscaledTime;
        float DefaultSpeed => player?.inputBehavior.buttonDoublePressSpeed ?? 0.3f;
        Element Button(int index) => index >= 0 && index < buttons.Count ? buttons[index] : none;
        Element ButtonById(int elementId) => Button(GetButtonIndexById(elementId));
        static bool DoubleDown(Element e, float speed) => e.cal.Down && e.pressGap <= speed;
        static bool DoubleHold(Element e, float speed) => e.cal.value != 0f && e.pressGap <= speed;

        public int GetButtonIndexById(int elementIdentifierId) => buttons.FindIndex(e => e.id == elementIdentifierId);
        public bool GetButtonById(int elementIdentifierId) => ButtonById(elementIdentifierId).cal.value != 0f;
        public bool GetButtonDownById(int elementIdentifierId) => ButtonById(elementIdentifierId).cal.Down;
        public bool GetButtonUpById(int elementIdentifierId) { Track t = ButtonById(elementIdentifierId).cal; return t.value == 0f && t.prev != 0f; }
        public bool GetButtonPrevById(int elementIdentifierId) => ButtonById(elementIdentifierId).cal.prev != 0f;
        public bool GetButtonDoublePressDown(int buttonIndex) => DoubleDown(Button(buttonIndex), DefaultSpeed);
        public bool GetButtonDoublePressDown(int buttonIndex, float speed) => DoubleDown(Button(buttonIndex), speed);
        public bool GetButtonDoublePressDownById(int elementIdentifierId) => DoubleDown(ButtonById(elementIdentifierId), DefaultSpeed);
        public bool GetButtonDoublePressDownById(int elementIdentifierId, float speed) => DoubleDown(ButtonById(elementIdentifierId), speed);
        public bool GetButtonDoublePressHold(int buttonIndex) => DoubleHold(Button(buttonIndex), DefaultSpeed);
        public bool GetButtonDoublePressHold(int buttonIndex, float speed) => DoubleHold(Button(buttonIndex), speed);
        public bool GetButtonDoublePressHoldById(int elementIdentifierId) => DoubleHold(ButtonById(elementIdentifierId), DefaultSpeed);
        public bool GetButtonDoublePressHoldById(int elementIdentifierId, float speed) => DoubleHold(ButtonById(elementIdentifierId), speed);
        public float GetButtonLastTimePressed(int buttonIndex) => Button(buttonIndex).cal.lastActive;
        public float GetButtonLastTimePressedById(int elementIdentifierId) => ButtonById(elementIdentifierId).cal.lastActive;
        public float GetButtonLastTimeUnpressed(int buttonIndex) => Button(buttonIndex).cal.lastInactive;
        public float GetButtonLastTimeUnpressedById(int elementIdentifierId) => ButtonById(elementIdentifierId).cal.lastInactive;
        public float GetButtonTimePressed(int buttonIndex) => Button(buttonIndex).cal.TimeActive(Now);
        public float GetButtonTimePressedById(int elementIdentifierId) => ButtonById(elementIdentifierId).cal.TimeActive(Now);
        public float GetButtonTimeUnpressed(int buttonIndex) => Button(buttonIndex).cal.TimeInactive(Now);
        public float GetButtonTimeUnpressedById(int elementIdentifierId) => ButtonById(elementIdentifierId).cal.TimeInactive(Now);
    }

    /// <summary>A controller with axes; an axis's calibrated value is 0 inside the dead zone, its raw value is not.
    /// Axis2D n is the pair of axes 2n and 2n+1.</summary>
    public class ControllerWithAxes : Controller
    {
        internal readonly List<Element> axes = new List<Element>();
        /// <summary>
        /// One dead zone serves every axis of the controller, where Rewired keeps a dead zone for
        /// each axis in the controller's calibration. Because Read passes it to every element, it
        /// is applied to this controller's buttons as well.
        /// </summary>
        public float deadZone = 0.1f;

        internal ControllerWithAxes(ControllerType type, string name, string[] axisNames, string[] buttonNames) : base(type, name, new string[0])
        {
            foreach (string a in axisNames) AddElement(axes, a);
            foreach (string b in buttonNames) AddElement(buttons, b);
        }

        internal override IEnumerable<Element> Elements => axes.Concat(buttons);
        internal override float deadZoneOf => deadZone;

        static float Now => ReInput.time.unscaledTime;
        Track Axis(int index, bool raw) { Element e = index >= 0 && index < axes.Count ? axes[index] : none; return raw ? e.raw : e.cal; }
        Track AxisById(int elementId, bool raw) => Axis(GetAxisIndexById(elementId), raw);
        Vector2 Axis2D(int index, bool raw, bool prev)
        {
            Track x = Axis(2 * index, raw), y = Axis(2 * index + 1, raw);
            return prev ? new Vector2(x.prev, y.prev) : new Vector2(x.value, y.value);
        }

        public int GetAxisIndexById(int elementIdentifierId) => axes.FindIndex(e => e.id == elementIdentifierId);
        public float GetAxis(int axisIndex) => Axis(axisIndex, false).value;
        public float GetAxisById(int elementIdentifierId) => AxisById(elementIdentifierId, false).value;
        public float GetAxisRaw(int axisIndex) => Axis(axisIndex, true).value;
        public float GetAxisRawById(int elementIdentifierId) => AxisById(elementIdentifierId, true).value;
        public float GetAxisPrev(int axisIndex) => Axis(axisIndex, false).prev;
        public float GetAxisPrevById(int elementIdentifierId) => AxisById(elementIdentifierId, false).prev;
        public float GetAxisRawPrev(int axisIndex) => Axis(axisIndex, true).prev;
        public float GetAxisRawPrevById(int elementIdentifierId) => AxisById(elementIdentifierId, true).prev;
        public Vector2 GetAxis2D(int axis2DIndex) => Axis2D(axis2DIndex, false, false);
        public Vector2 GetAxis2DPrev(int axis2DIndex) => Axis2D(axis2DIndex, false, true);
        public Vector2 GetAxis2DRaw(int axis2DIndex) => Axis2D(axis2DIndex, true, false);
        public Vector2 GetAxis2DRawPrev(int axis2DIndex) => Axis2D(axis2DIndex, true, true);
        public float GetAxisLastTimeActive(int axisIndex) => Axis(axisIndex, false).lastActive;
        public float GetAxisLastTimeActiveById(int elementIdentifierId) => AxisById(elementIdentifierId, false).lastActive;
        public float GetAxisRawLastTimeActive(int axisIndex) => Axis(axisIndex, true).lastActive;
        public float GetAxisRawLastTimeActiveById(int elementIdentifierId) => AxisById(elementIdentifierId, true).lastActive;
        public float GetAxisLastTimeInactive(int axisIndex) => Axis(axisIndex, false).lastInactive;
        public float GetAxisLastTimeInactiveById(int elementIdentifierId) => AxisById(elementIdentifierId, false).lastInactive;
        public float GetAxisRawLastTimeInactive(int axisIndex) => Axis(axisIndex, true).lastInactive;
        public float GetAxisRawLastTimeInactiveById(int elementIdentifierId) => AxisById(elementIdentifierId, true).lastInactive;
        public float GetAxisTimeActive(int axisIndex) => Axis(axisIndex, false).TimeActive(Now);
        public float GetAxisTimeActiveById(int elementIdentifierId) => AxisById(elementIdentifierId, false).TimeActive(Now);
        public float GetAxisRawTimeActive(int axisIndex) => Axis(axisIndex, true).TimeActive(Now);
        public float GetAxisRawTimeActiveById(int elementIdentifierId) => AxisById(elementIdentifierId, true).TimeActive(Now);
        public float GetAxisTimeInactive(int axisIndex) => Axis(axisIndex, false).TimeInactive(Now);
        public float GetAxisTimeInactiveById(int elementIdentifierId) => AxisById(elementIdentifierId, false).TimeInactive(Now);
        public float GetAxisRawTimeInactive(int axisIndex) => Axis(axisIndex, true).TimeInactive(Now);
        public float GetAxisRawTimeInactiveById(int elementIdentifierId) => AxisById(elementIdentifierId, true).TimeInactive(Now);
        public float GetLastTimeAnyAxisActive(bool useRawValues) => axes.Select(e => (useRawValues ? e.raw : e.cal).lastActive).DefaultIfEmpty(0f).Max();
        public float GetLastTimeAnyAxisChanged(bool useRawValues) => axes.Select(e => (useRawValues ? e.raw : e.cal).lastChanged).DefaultIfEmpty(0f).Max();
    }

    /// <summary>The keyboard: a key is an element, added on first use; the host holds keys down and lets them go.</summary>
    public sealed class Keyboard : Controller
    {
        internal Keyboard() : base(ControllerType.Keyboard, "Keyboard", new string[0]) { }
        /// <summary>
        /// Rewired's keyboard has a fixed element for each key. Here a key becomes an element the
        /// first time it is named, so its id follows the order of first use, and a misspelt name
        /// quietly gets an element of its own.
        /// </summary>
        internal Element Key(string key) => Find(key) ?? AddElement(buttons, key);
        public void SetKey(string key, bool down) => Key(key).input = down ? 1f : 0f;
    }

    public sealed class Joystick : ControllerWithAxes
    {
        public readonly int unityId;
        public Joystick(string name, int unityId, string[] axisNames, string[] buttonNames) : base(ControllerType.Joystick, name, axisNames, buttonNames) { this.unityId = unityId; }
    }

    /// <summary>A controller whose elements scripts set (the game's on-screen controls).</summary>
    public sealed class CustomController : ControllerWithAxes
    {
        public CustomController(string name, string[] axisNames, string[] buttonNames) : base(ControllerType.Custom, name, axisNames, buttonNames) { }
        public void SetAxisValue(string name, float value) { Element e = Find(name); if (e != null) e.input = value; }
        public void SetButtonValue(string name, bool value) { Element e = Find(name); if (e != null) e.input = value ? 1f : 0f; }
    }
}
