/*
 * Assigns one material picked at random from Materials to renderer during Awake; Materials must
 * not be empty.
 */
using UnityEngine;

public class DordevexSetRandomMaterial : MonoBehaviour
{
    public Material[] Materials;
    public SkinnedMeshRenderer renderer;

    void Awake()
    {
        // The int overload excludes the upper bound, so with three materials rnd is 0, 1 or 2.
        int rnd = Random.Range(0, Materials.Length);
        renderer.material = Materials[rnd];
    }
}
