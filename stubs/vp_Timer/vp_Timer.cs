// Stand-in for the vp_Timer library: a callback fired once game time passes its delay, run by a hidden
// MonoBehaviour that survives scene loads.
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();

    class Entry { public float at; public Callback callback; }

    static readonly List<Entry> entries = new List<Entry>();
    static vp_Timer runner;

    static vp_Timer() { Engine.Resetting += () => { entries.Clear(); runner = null; }; }

    public static void In(float delay, Callback callback) => Add(new Entry { at = Time.time + delay, callback = callback });
    public static void In(float delay, Callback callback, object handle) => In(delay, callback);

    static void Add(Entry e)
    {
        entries.Add(e);
        if (runner == null)
        {
            GameObject go = new GameObject("Timers");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<vp_Timer>();
        }
    }

    void Update()
    {
        foreach (Entry e in entries.ToArray())
        {
            if (e.at > Time.time + 1e-6f) continue;
            entries.Remove(e);
            // A callback whose object was destroyed is dropped, as the library does.
            if (e.callback.Target is Object o && !o) continue;
            try { e.callback(); }
            catch (System.Exception ex) { Debug.LogException(ex); }
        }
    }
}
