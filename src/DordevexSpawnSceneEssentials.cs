/*
 * Instantiates EssentialsPrefab as a child of this object during Awake, once for each instance of
 * this component.
 */
using UnityEngine;

public class DordevexSpawnSceneEssentials : MonoBehaviour
{
    public GameObject EssentialsPrefab;

    private void Awake()
    {
        Instantiate(EssentialsPrefab, transform);
    }
}
