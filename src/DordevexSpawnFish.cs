/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class DordevexSpawnFish : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
