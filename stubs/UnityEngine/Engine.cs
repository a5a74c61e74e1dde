// The frame driver of the engine stand-in: plays the part of Unity's player loop. It keeps the scene's objects,
// calls the life-cycle methods, runs coroutines, invokes and destroys, loads the scenes that a host registers and
// steps time. No script calls it; a host or a test does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal enum Phase { Fixed, Update, EndOfFrame }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<GameObject> pending = new List<GameObject>();
        static int deferDepth;
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static AsyncOperation pendingSceneOp;
        internal static int fixedStep;
        internal static string activeScene = "";

        /// <summary>Seconds of game time that one frame advances by default.</summary>
        public static float FrameTime = 1f / 60f;
        /// <summary>Set by Application.Quit; a host stops when it is set.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>Called at the start of each frame, before Start and Update (input hooks in here).</summary>
        internal static event Action FrameStarting;
        /// <summary>Raised by Reset, so the libraries that keep static state can clear it.</summary>
        public static event Action Resetting;

        class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

        // ---- registration -------------------------------------------------------------------------------------

        public static void RegisterScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
            scenes[name] = build;
        }
        internal static string SceneName(int index) => index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : null;
        internal static int SceneIndex(string name) => sceneOrder.IndexOf(name);
        internal static int SceneCount => sceneOrder.Count;

        /// <summary>Makes an asset that Resources.Load finds under this path.</summary>
        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }
        internal static Object FindResource(string path) => resources.TryGetValue(path, out Object o) && Object.IsAlive(o) ? o : null;

        /// <summary>Turns an object (and its children) into a prefab: kept out of the scene, no life cycle, never found.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.isPrefab = true;
                pending.Remove(t.gameObject);
            }
            if (go.transform.parent != null) go.transform.SetParent(null, false);
            return go;
        }

        /// <summary>Runs a builder with life-cycle calls held back, then wakes what it made, as a scene load does.</summary>
        public static void Build(Action build)
        {
            deferDepth++;
            try { build(); }
            finally { deferDepth--; }
            if (deferDepth == 0) FlushPending();
        }

        static void FlushPending()
        {
            while (pending.Count > 0)
            {
                GameObject[] batch = pending.ToArray();
                pending.Clear();
                foreach (GameObject go in batch)
                    if (Object.IsAlive(go) && go.activeInHierarchy) Wake(go);
            }
        }

        // ---- scenes -------------------------------------------------------------------------------------------

        /// <summary>Loads a registered scene now: what is not kept with DontDestroyOnLoad goes, the builder runs.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            foreach (GameObject go in objects.ToArray())
                if (Object.IsAlive(go) && !go.isPrefab && go.transform.parent == null && !go.persistent) DestroyNow(go);
            // This path does not reset Time.timeSinceLevelLoad; only a load requested through
            // RequestScene and run at the end of Step sets it back to zero. In Unity, every scene
            // load resets it, so a host that calls LoadScene directly keeps counting from before
            // the load.
            activeScene = name;
            Build(build);
            SceneManagement.SceneManager.RaiseLoaded(name);
        }

        internal static AsyncOperation RequestScene(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings."); return new AsyncOperation(); }
            pendingScene = name;
            pendingSceneOp = new AsyncOperation();
            return pendingSceneOp;
        }

        // ---- frames -------------------------------------------------------------------------------------------

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Step(FrameTime); }
        public static void RunSeconds(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-6f && !QuitRequested) Step(Math.Min(FrameTime, end - Time.time));
        }

        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.realtimeSinceStartup += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            FrameStarting?.Invoke();

            RunStarts();
            float frameDelta = Time.deltaTime;
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                fixedStep++;
                CallAll("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                ResumeCoroutines(Phase.Fixed);
            }
            Time.deltaTime = frameDelta;

            CallAll("Update");
            RunInvokes();
            ResumeCoroutines(Phase.Update);
            CallAll("LateUpdate");
            ResumeCoroutines(Phase.EndOfFrame);
            RunDestroys();
            if (pendingScene != null)
            {
                string name = pendingScene; AsyncOperation op = pendingSceneOp;
                pendingScene = null; pendingSceneOp = null;
                LoadScene(name);
                Time.timeSinceLevelLoad = 0f;
                op.Complete();
            }
            PlayerPrefs.Flush();
        }

        static IEnumerable<MonoBehaviour> Running() => behaviours.ToArray().Where(b => b.awoken && !b.destroyed && b.isActiveAndEnabled);

        static void RunStarts()
        {
            foreach (MonoBehaviour b in Running())
            {
                if (b.started) continue;
                b.started = true;
                if (Call(b, "Start", null) is IEnumerator e) StartCoroutine(b, e);
            }
        }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour b in Running())
                if (b.started && b.isActiveAndEnabled) Call(b, method, null);
        }

        // ---- life cycle ---------------------------------------------------------------------------------------

        internal static void Register(GameObject go)
        {
            go.sceneOrder = objects.Count;
            objects.Add(go);
            if (deferDepth > 0) pending.Add(go);
        }

        internal static Component AfterAdd(Component c)
        {
            GameObject go = c.gameObject;
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (go.isPrefab) return c;
            if (deferDepth > 0) { if (!pending.Contains(go)) pending.Add(go); return c; }
            if (go.activeInHierarchy) { if (c is MonoBehaviour m) WakeBehaviour(m); else { c.engineAwoken = true; c.EngineAwake(); } }
            return c;
        }

        static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!c.engineAwoken && !(c is MonoBehaviour) && go.activeInHierarchy) { c.engineAwoken = true; c.EngineAwake(); }
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) WakeBehaviour(mb);
            }
        }

        static void WakeBehaviour(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        internal static void ActivityChanged(GameObject go, bool nowActive)
        {
            if (go.isPrefab) return;
            if (nowActive && deferDepth > 0) { foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) if (!pending.Contains(t.gameObject)) pending.Add(t.gameObject); return; }
            foreach (GameObject g in Subtree(go))
            {
                if (nowActive) Wake(g);
                else
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                        {
                            if (mb.enabledFlag) Call(mb, "OnDisable", null);
                            foreach (Coroutine co in mb.coroutines.ToArray()) co.Stop();
                        }
            }
        }

        /// <summary>The object and the descendants that share its activity (inactive children are skipped).</summary>
        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    foreach (GameObject g in Subtree(child.gameObject)) yield return g;
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            Call(mb, mb.enabledFlag ? "OnEnable" : "OnDisable", null);
        }

        // ---- destroy ------------------------------------------------------------------------------------------

        internal static void ScheduleDestroy(Object obj, float delay) => destroys.Add((obj, Time.time + Math.Max(0f, delay)));

        static void RunDestroys()
        {
            var due = destroys.Where(d => d.at <= Time.time + 1e-6f).ToList();
            destroys.RemoveAll(d => d.at <= Time.time + 1e-6f);
            foreach (var d in due) if (Object.IsAlive(d.obj)) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            switch (obj)
            {
                case GameObject go:
                    bool active = go.activeInHierarchy;
                    foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                    foreach (Component c in go.components.ToArray().Reverse()) DestroyComponent(c, active);
                    go.destroyed = true;
                    go.transform.destroyed = true;
                    if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                    objects.Remove(go);
                    pending.Remove(go);
                    break;
                case Transform t:
                    Debug.LogError("Destroying the transform component is not allowed.");
                    break;
                case Component c:
                    DestroyComponent(c, c.gameObject.activeInHierarchy);
                    c.gameObject.components.Remove(c);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken && !mb.destroyed)
                {
                    if (active && mb.enabledFlag) Call(mb, "OnDisable", null);
                    Call(mb, "OnDestroy", null);
                }
                foreach (Coroutine co in mb.coroutines.ToArray()) co.Stop();
                behaviours.Remove(mb);
                invokes.RemoveAll(i => i.owner == mb);
            }
            if (!(c is Transform)) c.destroyed = true;
        }


        // ---- searches -----------------------------------------------------------------------------------------

        /// <summary>A scene object by name, active or not (active ones first), for a host's commands; nth counts from 1.</summary>
        public static GameObject FindInScene(string name, int nth = 1)
            => SceneObjects().Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).ElementAtOrDefault(nth - 1);

        internal static IEnumerable<GameObject> SceneObjects() => objects.ToArray().Where(g => !g.destroyed && !g.isPrefab);

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (typeof(GameObject).IsAssignableFrom(type)) return SceneObjects().Where(g => g.activeInHierarchy);
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
        }

        // ---- coroutines and invokes ---------------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            owner.coroutines.Add(co);
            co.Advance();
            return co;
        }

        static void ResumeCoroutines(Phase phase)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.destroyed || b.coroutines.Count == 0) continue;
                foreach (Coroutine co in b.coroutines.ToArray())
                    if (co.Ready(phase)) co.Advance();
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
            => invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) => invokes.Any(i => i.owner == owner && i.method == method);

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.at > Time.time + 1e-6f || !invokes.Contains(i)) continue;
                if (i.repeat > 0f) i.at += i.repeat; else invokes.Remove(i);
                // An invoke whose method cannot be found is skipped without a message, because
                // logMissing is false. Unity logs an error when Invoke or InvokeRepeating names a
                // method the script does not have.
                if (Object.IsAlive(i.owner)) CallByName(i.owner, i.method, null, false);
            }
        }

        // ---- reflection calls ---------------------------------------------------------------------------------

        static MethodInfo Find(Type type, string name, int parameters)
        {
            var key = (type, name + "/" + parameters);
            if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters && !x.IsGenericMethodDefinition);
            methodCache[key] = m;
            return m;
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Debug.LogException(e);
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (Exception e) { LogException(e); return null; }
        }

        static object Call(object target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            return m != null ? Invoke(m, target, null) : null;
        }

        internal static void CallIfPresent(object target, string name) => Call(target, name, null);

        /// <summary>Calls a method by name with no argument or with one, as SendMessage, Invoke and StartCoroutine(string) do.</summary>
        internal static object CallByName(object target, string name, object arg, bool logMissing)
        {
            MethodInfo one = Find(target.GetType(), name, 1), none = Find(target.GetType(), name, 0);
            if (one != null && (arg != null || none == null))
            {
                Type p = one.GetParameters()[0].ParameterType;
                if (arg == null || p.IsInstanceOfType(arg)) return Invoke(one, target, new[] { arg ?? (p.IsValueType ? Activator.CreateInstance(p) : null) });
                try { return Invoke(one, target, new[] { Convert.ChangeType(arg, p) }); } catch (InvalidCastException) { }
            }
            if (none != null) return Invoke(none, target, null);
            if (logMissing) Debug.LogError("Trying to call method " + target.GetType().Name + "." + name + " which does not exist.");
            return null;
        }

        internal static bool Deliver(GameObject go, string method, object arg)
        {
            if (!go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                if (Find(c.GetType(), method, 1) == null && Find(c.GetType(), method, 0) == null) continue;
                any = true;
                CallByName(c, method, arg, false);
            }
            return any;
        }

        // ---- instantiate --------------------------------------------------------------------------------------

        internal static Object Clone(Object original, Transform parent, bool setPose, Vector3 pos, Quaternion rot, bool worldSpace)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone;
            deferDepth++;
            try
            {
                clone = CloneHierarchy(source, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                clone.name = source.name + "(Clone)";
                if (parent != null) clone.transform.SetParent(parent, worldSpace);
                if (setPose) { clone.transform.position = pos; clone.transform.rotation = rot; }
                else if (parent == null) { clone.transform.localPosition = source.transform.position; clone.transform.localRotation = source.transform.rotation; }
            }
            finally { deferDepth--; }
            if (deferDepth == 0) FlushPending();
            return map[original];
        }

        static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name);
            map[src] = g;
            map[src.transform] = g.transform;
            g.tag = src.tag; g.layer = src.layer; g.isStatic = src.isStatic;
            g.activeSelfFlag = src.activeSelfFlag;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.Skip(1))
            {
                if (c.destroyed) continue;
                Component n = g.AddComponentInternal(c.GetType());
                if (n is Behaviour nb) nb.enabledFlag = ((Behaviour)c).enabledFlag;
                map[c] = n;
                AfterAdd(n);
            }
            foreach (Transform child in src.transform.children.ToArray())
                CloneHierarchy(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        static readonly Assembly engineAssembly = typeof(Engine).Assembly;

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsNotSerialized) return false;
            if (f.DeclaringType.Assembly == engineAssembly) return true;
            if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
            }
            // A listener on a component of the cloned hierarchy calls the clone's, as a scene's event does.
            if (v is Delegate d) return d.Target is Object t && map.TryGetValue(t, out Object c) ? Delegate.CreateDelegate(d.GetType(), c, d.Method) : v;
            Type type = v.GetType();
            if (type.IsValueType || depth > 8) return v;
            if (v is Array a)
            {
                Array r = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList r = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)v) r.Add(CopyValue(e, map, depth + 1));
                return r;
            }
            if (type.IsSerializable && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object r = Activator.CreateInstance(type, true);
                CopyFields(v, r, map, depth + 1);
                return r;
            }
            // A value of a class not marked serializable is handed to the clone as the same
            // instance, so the original and the clone share it. Unity does not serialize such
            // fields, so a clone keeps whatever its own construction put there.
            return v;
        }

        // ---- reset and logging --------------------------------------------------------------------------------

        internal static void Quit() { QuitRequested = true; PlayerPrefs.Flush(); }

        /// <summary>Clears every object, scene, resource and timer and puts time back to zero (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); pending.Clear(); destroys.Clear(); invokes.Clear();
            scenes.Clear(); sceneOrder.Clear(); resources.Clear();
            pendingScene = null; pendingSceneOp = null; activeScene = ""; deferDepth = 0; fixedStep = 0;
            QuitRequested = false;
            Time.Reset();
            Physics.Reset();
            Resetting?.Invoke();
        }
    }
}
