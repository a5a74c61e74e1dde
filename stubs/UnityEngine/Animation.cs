// Stand-in for Unity's animation: Animator (triggers and parameters set), RuntimeAnimatorController and Animation
// with named states. Nothing moves; the values that scripts set are kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        /// <summary>The triggers set and not yet consumed.</summary>
        public readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0f;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class AnimationState
    {
        public string name;
        public bool enabled;
        public float weight, speed = 1f, time, length = 1f;
        public AnimationClip clip;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name creates an empty state here, where Unity returns null for a
                // state the component does not have.
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        public void AddClip(AnimationClip clip, string name) => this[name].clip = clip;
        /// <summary>
        /// This always returns true, even for a state with no clip, whereas Unity's Play returns
        /// false when the animation cannot be played.
        /// </summary>
        public bool Play(string name) { foreach (AnimationState s in states.Values) s.enabled = false; AnimationState st = this[name]; st.enabled = true; st.weight = 1f; st.time = 0f; return true; }
        public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; }
        public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.enabled) return true; return false; } }
    }
}
