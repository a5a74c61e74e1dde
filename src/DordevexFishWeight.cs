/*
 * Holds a public integer weight value on a Unity component, defaulting to zero.
 */
using UnityEngine;

public class DordevexFishWeight : MonoBehaviour
{
    public int FishWeightInt = 0;
}
