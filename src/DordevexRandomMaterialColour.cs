/*
 * Tints the skinned mesh's material with a colour taken from a random point on the gradient, at
 * start or from the inspector button.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class DordevexRandomMaterialColour : MonoBehaviour
{
    public Gradient colours;

    SkinnedMeshRenderer rend;

    void Awake()
    {
        rend = GetComponent<SkinnedMeshRenderer>();
    }
    // Use this for initialization
    void Start()
    {
        SetColour();
    }

    [Button(ButtonSizes.Small)]
    void SetColour()
    {
        var colour = colours.Evaluate(UnityEngine.Random.Range(0f, 1f));
        // Assigning through material gives this renderer its own copy.
        rend.material.SetColor("_Color", colour);
    }
}
