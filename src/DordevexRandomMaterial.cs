/*
 * At start, gives the skinned mesh one material picked at random from the array.
 */
using UnityEngine;

public class DordevexRandomMaterial : MonoBehaviour
{
    public Material[] materials;
    SkinnedMeshRenderer rend;

    void Awake()
    {
        rend = GetComponent<SkinnedMeshRenderer>();
    }
    // Use this for initialization
    void Start()
    {

        // Integer Random.Range excludes its upper bound, so any index from 0 to Length - 1 can
        // come up.
        int RandomNum = Random.Range(0, materials.Length);
        rend.material = materials[RandomNum];

    }
}
