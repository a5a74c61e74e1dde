/*
 * Re-renders the attached reflection probe after firstDelay, and then every Interval seconds,
 * through a chain of vp_Timer calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DordevexReflectionProbe : MonoBehaviour
{
    public bool DoLog = false;
    ReflectionProbe probe;
    public float Interval = 600f;
    public float firstDelay = 1f;

    void Start()
    {
        probe = GetComponent<ReflectionProbe>();

        vp_Timer.In(firstDelay, Render);

    }
   
    void Render()
    {
        
        probe.RenderProbe();
        if (DoLog) Debug.Log("Rendered New Reflection Probe");

        vp_Timer.In(Interval, Render);
    }

    /// <summary>
    /// Coroutine form of the first render, which then hands over to the same Render chain.
    /// </summary>
    System.Collections.IEnumerator RenderB()
    {
        yield return new WaitForSeconds(firstDelay);

        probe.RenderProbe();
        if (DoLog) Debug.Log("Rendered New Reflection Probe");

        vp_Timer.In(Interval, Render);


    }
    
}
