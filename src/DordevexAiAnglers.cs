/*
 * At Start, when AiActive is set, places AI angler bivvies on random pegs found in the scene. The
 * number of anglers is a random value bounded by the peg count divided by DividePegsBy. Each
 * chosen peg gets a random bivvy prefab, is untagged and is taken out of the candidate list, so no
 * peg is used twice. DoLog writes each random choice to the Unity console.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using I2.Loc;

public class DordevexAiAnglers : MonoBehaviour
{
    public GameObject[] BivvyObjects;
    public bool DoLog= true;
    /// <summary>
    /// Integer divisor for the peg count; it must not be 0, or the division in SpawnAi throws.
    /// </summary>
    public int DividePegsBy = 4;
    pegDetails[] pegArray;
    public List<pegDetails> Pegs;
    /// <summary>
    /// Overwritten by SpawnAi with the random count, so the inspector value only matters if SpawnAi
    /// never runs.
    /// </summary>
    public int AnglersToSpawn = 4;
    public bool AiActive = true;

    // Use this for initialization
    void Start ()
    {
        if (AiActive == true)
        {
            SpawnAi();
        }
	}
    //spawn a random number of Ai Anglers around the pegs
    void SpawnAi()
    {
        pegArray = FindObjectsOfType<pegDetails>();
        Pegs = new List<pegDetails>();
        Pegs = pegArray.ToList();
        // Integer division rounds down: for example, 10 pegs with DividePegsBy = 4 gives an upper
        // bound of 2, and fewer pegs than the divisor gives 0.
        AnglersToSpawn = RandFuncs.RndRange(0, Pegs.Count / DividePegsBy);
        if (DoLog == true)
        {
            Debug.Log(string.Format("Chosen number {0} from between 0 and {1}", AnglersToSpawn, Pegs.Count / DividePegsBy));
        }

        for (int i = 0; i < AnglersToSpawn; i++)
        {
            int pegIndex = RandFuncs.RndRange(0, Pegs.Count);
            if (DoLog == true)
            {
                Debug.Log(string.Format("Chosen number {0} from between 0 and {1}", pegIndex, Pegs.Count));
            }

            int bivvyIndex = RandFuncs.RndRange(0, BivvyObjects.Length);
            if (DoLog == true)
            {
                Debug.Log(string.Format("Chosen number {0} from between 0 and {1}", bivvyIndex, BivvyObjects.Length));
            }

            Instantiate(BivvyObjects[bivvyIndex], Pegs[pegIndex].transform.position, Pegs[pegIndex].transform.rotation);
            // Untagging sets the occupied peg apart from free pegs for anything that looks pegs up
            // by tag.
            Pegs[pegIndex].gameObject.tag = "Untagged";
            if (DoLog == true)
            {
                Debug.Log(string.Format("Spawned AI Angler on {0}", Pegs[pegIndex].pegNumber));
            }
            // Removing the peg shrinks the list, so the next index is drawn from the remaining
            // pegs only.
            Pegs.RemoveAt(pegIndex);
        }
    }
}
