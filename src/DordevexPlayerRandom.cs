/*
 * On Start, places Player at a randomly chosen spawn point, with its rotation.
 */
using UnityEngine;

public class DordevexPlayerRandom : MonoBehaviour {

    public GameObject Player;
    public Transform[] SpawnPoints;

	void Start ()
    {
        int r;

        r = RandFuncs.RndRange(0, SpawnPoints.Length);

        Vector3 Pos = SpawnPoints[r].position;
        // Lifts the player one unit above the spawn marker.
        Pos.y += 1;

        Player.transform.position = Pos;
        Player.transform.rotation = SpawnPoints[r].rotation;
    }
}
