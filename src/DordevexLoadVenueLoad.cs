/*
 * Logs a "Session Started" Unity Analytics event tagged with VenueName, then after delay seconds
 * asks the scene's SceneLoader to load LevelName asynchronously.
 */
using System.Collections.Generic;
using UnityEngine;
using DoozyUI;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class DordevexLoadVenueLoad : MonoBehaviour
{
    public string LevelName;
    public string VenueName; // Used for Analytics with CustomEvent - (Venue Access)

    SceneLoader sceneLoader;

    public float delay = 1f;


    void Start()
    {
        sceneLoader = FindObjectOfType<SceneLoader>();
    }

    public void LoadLevel()
    {
        // Record session start with Unity Analytics
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("Venue", VenueName);
        Analytics.CustomEvent("Session Started", parameters);


        // The event is sent before the timer starts. sceneLoader is found in Start, so LoadLevel
        // has to run after Start.
        vp_Timer.In(delay, LoadMob);
    }

    void LoadMob()
    {
        sceneLoader.LoadSceneAsync(LevelName);
    }

    /// <summary>
    /// Loads LevelName with " PC" appended; e.g. "Lake" becomes "Lake PC".
    /// </summary>
    void LoadPC()
    {
        sceneLoader.LoadSceneAsync(LevelName + " PC");

    }
}
