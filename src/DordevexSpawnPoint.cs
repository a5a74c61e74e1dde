/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class DordevexSpawnPoint : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
