/*
 * On Awake, gathers scene objects by tag into static arrays and lists, so other code can read the
 * cover, gravel, weed, silt and loose-feed areas without searching the scene. It then starts a
 * repeating check that rebuilds Hookbaits from the three static rod slots. Only rods tagged
 * "Hookbait" at or below y = 0 are kept. The rod slots are cleared in Awake, so other code must
 * assign them afterwards. AddLoosefeedObject depends on Awake having created LoosefeedAreas first.
 */
using UnityEngine;

public class DordevexGatherAreas : MonoBehaviour
{
    public bool DoLog;

    public float UpdateInterval = 10f;

    public static GameObject[] CoverAreas;
    public static GameObject[] GravelAreas;
    public static GameObject[] WeedAreas;
    public static GameObject[] SiltAreas;
    /// <summary>
    /// Unlike the other area collections this is a List, so AddLoosefeedObject can append loose
    /// feed placed at runtime.
    /// </summary>
    public static System.Collections.Generic.List<GameObject> LoosefeedAreas;
    public static System.Collections.Generic.List<GameObject> Hookbaits;

    private static GameObject[] GatheredLoosefeed;

    public static GameObject BaitRod1;
    public static GameObject BaitRod2;
    public static GameObject BaitRod3;

    // Use this for initialization
    private void Awake()
    {
        // Static fields outlive scene loads, so clearing the rod slots here drops references left
        // from a previous scene.
        BaitRod1 = null;
        BaitRod2 = null;
        BaitRod3 = null;

        LoosefeedAreas = new System.Collections.Generic.List<GameObject>();

        CoverAreas = GameObject.FindGameObjectsWithTag("Cover Area");

        GravelAreas     = GameObject.FindGameObjectsWithTag("Gravel Area");
        WeedAreas       = GameObject.FindGameObjectsWithTag("Weed Area");
        SiltAreas       = GameObject.FindGameObjectsWithTag("Silt Area");

        GatheredLoosefeed    = GameObject.FindGameObjectsWithTag("Loose Feed Area");

        // Copies the tagged array into the list so that later additions extend the set found at
        // startup.
        for (int i = 0; i < GatheredLoosefeed.Length; i++)
        {
            LoosefeedAreas.Add(GatheredLoosefeed[i]);
        }

        // The first check runs at once; each pass schedules the next one itself.
        BaitWaterTest();
    }

    public static void AddLoosefeedObject(GameObject loosefeed)
    {
        LoosefeedAreas.Add(loosefeed);
        Debug.Log("Added a loosefeed to the list");
    }

    public void BaitWaterTest()
    {
        if(DoLog)Debug.Log("Checking for underwater hookbaits...");

        // A new list is built on every pass, so a reader holding the old reference keeps the
        // previous result.
        Hookbaits = new System.Collections.Generic.List<GameObject>();

        if (BaitRod1 != null && BaitRod1.tag == "Hookbait")
        {
            // Zero height counts as underwater: a bait at y = 0 is added, and one at y = 0.01 is
            // not.
            if (BaitRod1.transform.position.y <= 0)
            {
                Hookbaits.Add(BaitRod1);
            }
        }

        if (BaitRod2 != null && BaitRod2.tag == "Hookbait")
        {
			if (BaitRod2.transform.position.y <= 0) 
            {
                Hookbaits.Add(BaitRod2);
            }
        }

        if (BaitRod3 != null && BaitRod3.tag == "Hookbait")
        {
			if (BaitRod3.transform.position.y <= 0)
            {
                Hookbaits.Add(BaitRod3);
            }
        }

        if(DoLog)Debug.Log(Hookbaits.Count + " Hookbaits are currently underwater.");
        // Reschedules this method, so the check repeats every UpdateInterval seconds (10 by
        // default).
        vp_Timer.In(UpdateInterval, BaitWaterTest);
    }

}
