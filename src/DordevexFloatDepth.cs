/*
 * Carries one public float depth value and has no behaviour of its own.
 */
using UnityEngine;

public class DordevexFloatDepth : MonoBehaviour 
{
    public float FloatDepth;
}
