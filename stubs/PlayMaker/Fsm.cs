// Stand-in for PlayMaker's state machines: the PlayMakerFSM component, its states (actions and event -> state
// transitions) and the action base class. The start state is entered on Start; each frame the active state's
// unfinished actions update; an event follows the active state's transition, and "FINISHED" is sent when every action
// of the state has finished. A host or a test builds the states in code, as a scene's FSM holds them. An instantiated
// PlayMakerFSM gets its own copy of the FSM: states, actions and variables (actions bound to the copy's variables).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; internal set; }
        public bool Finished { get; internal set; }
        public virtual void Reset() { }
        public virtual void OnEnter() { }
        public virtual void OnUpdate() { }
        public virtual void OnFixedUpdate() { }
        public void Finish() => Finished = true;

        /// <summary>A copy for another FSM: fields (and arrays) that held the first FSM's variables or owner hold the copy's.</summary>
        internal FsmStateAction CopyFor(Fsm fsm, Dictionary<object, object> map)
        {
            FsmStateAction a = (FsmStateAction)MemberwiseClone();
            a.Fsm = fsm;
            for (Type t = GetType(); t != typeof(FsmStateAction); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(this);
                    if (v is NamedVariable[] vars)
                    {
                        vars = (NamedVariable[])vars.Clone();
                        for (int i = 0; i < vars.Length; i++) if (vars[i] != null && map.TryGetValue(vars[i], out object m)) vars[i] = (NamedVariable)m;
                        f.SetValue(a, vars);
                    }
                    else if (v != null && map.TryGetValue(v, out object c)) f.SetValue(a, c);
                }
            return a;
        }
        public void LogError(string text) => Debug.LogError(Fsm?.Name + " : " + Fsm?.ActiveStateName + " : " + GetType().Name + " : " + text);
    }

    public class Fsm
    {
        internal sealed class State
        {
            public string name;
            public FsmStateAction[] actions;
            public readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
        }

        internal readonly PlayMakerFSM owner;
        internal readonly List<State> states = new List<State>();
        State active;
        string next;
        bool running;

        internal Fsm(PlayMakerFSM owner) { this.owner = owner; }

        public string Name => owner.FsmName;
        public FsmVariables Variables { get; private set; } = new FsmVariables();
        public string ActiveStateName => active?.name;

        public void Event(FsmEvent fsmEvent) { if (fsmEvent != null) Event(fsmEvent.Name); }
        public void Event(string eventName)
        {
            if (active != null && eventName != null && active.transitions.TryGetValue(eventName, out string to)) next = to;
            if (!running) Run(null);
        }

        /// <summary>A fresh copy for an instantiated PlayMakerFSM (not yet started).</summary>
        internal Fsm CopyFor(PlayMakerFSM to)
        {
            var map = new Dictionary<object, object> { [owner] = to, [owner.gameObject] = to.gameObject };
            Fsm f = new Fsm(to) { Variables = Variables.Copy(map) };
            foreach (State s in states)
            {
                State n = new State { name = s.name, actions = s.actions.Select(a => a.CopyFor(f, map)).ToArray() };
                foreach (var t in s.transitions) n.transitions[t.Key] = t.Value;
                f.states.Add(n);
            }
            return f;
        }

        internal void Start()
        {
            if (states.Count == 0) return;
            next = states[0].name;
            Run(null);
        }

        /// <summary>Calls the active state's unfinished actions, then follows the transitions that they (or
        /// "FINISHED") asked for, entering each new state's actions in order. An event stops the state's other calls.</summary>
        internal void Run(Action<FsmStateAction> call)
        {
            running = true;
            try
            {
                if (active != null && call != null)
                    foreach (FsmStateAction a in active.actions)
                    {
                        if (next != null) break;
                        if (!a.Finished) call(a);
                    }
                while (true)
                {
                    if (next == null && active != null && active.actions.All(a => a.Finished)) active.transitions.TryGetValue("FINISHED", out next);
                    if (next == null) break;
                    active = states.First(s => s.name == next);
                    next = null;
                    foreach (FsmStateAction a in active.actions) a.Finished = false;
                    foreach (FsmStateAction a in active.actions)
                    {
                        if (next != null) break;
                        a.OnEnter();
                    }
                }
            }
            finally { running = false; }
        }
    }
}

public class PlayMakerFSM : MonoBehaviour
{
    public string FsmName = "FSM";
    Fsm fsm;

    public Fsm Fsm => fsm != null && fsm.owner == this ? fsm : (fsm = fsm?.CopyFor(this) ?? new Fsm(this));
    public FsmVariables FsmVariables => Fsm.Variables;
    public string ActiveStateName => Fsm.ActiveStateName;

    public void SendEvent(string eventName) => Fsm.Event(eventName);

    public static PlayMakerFSM FindFsmOnGameObject(GameObject go, string fsmName)
        => go.GetComponents<PlayMakerFSM>().FirstOrDefault(f => f.FsmName == fsmName);

    /// <summary>Building: adds a state with its actions (the first state added is the start state).</summary>
    public PlayMakerFSM AddState(string name, params FsmStateAction[] actions)
    {
        foreach (FsmStateAction a in actions) a.Fsm = Fsm;
        Fsm.states.Add(new Fsm.State { name = name, actions = actions });
        return this;
    }

    /// <summary>Building: the event that takes the FSM from one state to another.</summary>
    public PlayMakerFSM AddTransition(string from, string eventName, string to)
    {
        Fsm.states.First(s => s.name == from).transitions[eventName] = to;
        return this;
    }

    /// <summary>Building: a new action with its defaults (Reset, as the editor calls it when the action is added),
    /// then its fields set.</summary>
    public static T Make<T>(Action<T> setup = null) where T : FsmStateAction, new()
    {
        T a = new T();
        a.Reset();
        setup?.Invoke(a);
        return a;
    }

    void Start() => Fsm.Start();
    void Update() => Fsm.Run(a => a.OnUpdate());
    void FixedUpdate() => Fsm.Run(a => a.OnFixedUpdate());
}
