// Stand-in for PlayMaker's FSM variables, events and action attributes: named variables that an FSM and its actions
// share (a write through one is seen by all), the global variables, and attributes that only mark action fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public enum ActionCategory { Application, Logic, System }
    public enum UIHint { Variable }

    /// <summary>
    /// These attributes drop their arguments and keep nothing, unlike PlayMaker's, which hold the
    /// category, tooltip text or hint they are given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category) { }
        public ActionCategoryAttribute(ActionCategory category) { }
    }
    [AttributeUsage(AttributeTargets.All)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string text) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RequiredFieldAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class UIHintAttribute : Attribute { public UIHintAttribute(UIHint hint) { } }

    public abstract class NamedVariable
    {
        public string Name { get; internal set; }
        protected abstract object Raw { get; }
        internal object Copy() => MemberwiseClone();
        public override string ToString() => Raw is float f ? f.ToString(CultureInfo.InvariantCulture) : Raw?.ToString() ?? "null";
    }

    public abstract class FsmVar<T> : NamedVariable
    {
        public T Value;
        protected override object Raw => Value;
    }

    public class FsmInt : FsmVar<int> { public static implicit operator FsmInt(int v) => new FsmInt { Value = v }; }
    public class FsmFloat : FsmVar<float> { public static implicit operator FsmFloat(float v) => new FsmFloat { Value = v }; }
    public class FsmBool : FsmVar<bool> { public static implicit operator FsmBool(bool v) => new FsmBool { Value = v }; }
    public class FsmString : FsmVar<string> { public static implicit operator FsmString(string v) => new FsmString { Value = v }; }
    public class FsmVector2 : FsmVar<Vector2> { public static implicit operator FsmVector2(Vector2 v) => new FsmVector2 { Value = v }; }
    public class FsmGameObject : FsmVar<GameObject> { public static implicit operator FsmGameObject(GameObject v) => new FsmGameObject { Value = v }; }

    public class FsmArray : NamedVariable
    {
        public object[] Values = new object[0];
        protected override object Raw => "[" + string.Join(",", Values) + "]";
    }

    public class FsmEvent
    {
        public string Name { get; }
        public FsmEvent(string name) { Name = name; }
    }

    /// <summary>An FSM's variables by name; a name the FSM does not hold yet is added on first use, as the FSM's
    /// editor would have declared it.</summary>
    public class FsmVariables
    {
        public static FsmVariables GlobalVariables { get; private set; } = new FsmVariables();
        static FsmVariables() { Engine.Resetting += () => GlobalVariables = new FsmVariables(); }

        readonly List<NamedVariable> variables = new List<NamedVariable>();

        public T Get<T>(string name) where T : NamedVariable, new()
        {
            T v = variables.OfType<T>().FirstOrDefault(x => x.Name == name);
            if (v == null) variables.Add(v = new T { Name = name });
            return v;
        }
        public FsmInt GetFsmInt(string name) => Get<FsmInt>(name);
        /// <summary>
        /// Unlike PlayMaker, whose FindFsmFloat gives null for a name the FSM does not hold, this
        /// stub never gives null: it adds a new FsmFloat with that name and returns it.
        /// </summary>
        public FsmFloat FindFsmFloat(string name) => Get<FsmFloat>(name);
        public NamedVariable[] GetAllNamedVariables() => variables.ToArray();

        /// <summary>A copy of each variable, the old one mapped to its copy.</summary>
        internal FsmVariables Copy(Dictionary<object, object> map)
        {
            FsmVariables c = new FsmVariables();
            foreach (NamedVariable v in variables)
            {
                NamedVariable n = (NamedVariable)v.Copy();
                if (n is FsmArray a) a.Values = (object[])a.Values.Clone();
                c.variables.Add(n);
                map[v] = n;
            }
            return c;
        }
    }
}
