/*
 * Publishes this bait object into one of three static rod slots on DordevexGatherAreas while
 * enabled and clears that slot when disabled. RodNumber picks the slot; values outside 1 to 3 do
 * nothing.
 */
using UnityEngine;

public class DordevexSendBaitRef : MonoBehaviour
{
    public int RodNumber = 1;
    private bool DidEnable;

    void OnEnable()
    {
        // The first OnEnable only sets DidEnable, so the object is registered from its second
        // enable onward.
        if (DidEnable)
        {
            if (RodNumber == 1)
            {
                DordevexGatherAreas.BaitRod1 = gameObject;
            }
            else if (RodNumber == 2)
            {
                DordevexGatherAreas.BaitRod2 = gameObject;
            }
            else if (RodNumber == 3)
            {
                DordevexGatherAreas.BaitRod3 = gameObject;
            }
        }
        if (!DidEnable)
        {
            DidEnable = true;
        }
    }

    /// <summary>
    /// Clears the slot whether or not this object registered, even if another object now holds it.
    /// </summary>
    void OnDisable()
    {
        if (RodNumber == 1)
        {
            DordevexGatherAreas.BaitRod1 = null;
        }
        else if (RodNumber == 2)
        {
            DordevexGatherAreas.BaitRod2 = null;
        }
        else if (RodNumber == 3)
        {
            DordevexGatherAreas.BaitRod3 = null;
        }
    }
}
