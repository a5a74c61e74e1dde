/*
 * Serializable settings for one spawnable item: a prefab, a size pair, a layer mask, an enable
 * flag and a count.
 */
using UnityEngine;

[System.Serializable]
public class DordevexSpawnableItem
{
    public GameObject Item;
    public Vector2 MinMaxSize;
    public LayerMask Layer;
    public bool SpawnThis = true;
    public int NumberToSpawn = 1;
}
