/*
 * Snags hook baits that enter this trigger by pinning them in place with a FixedJoint of random
 * break strength. On every entry, RandFuncs.Sample picks an index from odds before the tag is
 * checked. Index 0 means a snag, and any other index means no snag.
 */
using UnityEngine;
using PathologicalGames;
using Sirenix.OdinInspector;

public class DordevexSnag : MonoBehaviour
{
    [BoxGroup("Settings")]
    public bool DoLog;
    [BoxGroup("Settings")]
    public float MinBreakForce = 100;
    [BoxGroup("Settings")]
    public float MaxBreakForce = 1200;
    [BoxGroup("Settings")]
    public string BaitTag = "Hookbait";
    [InfoBox("0 = will get snagged, 1 = no snag")]
    [BoxGroup("Settings")]
    public float[] odds = { 0.9F, 0.1F };

    void OnTriggerEnter(Collider other)
    {
        int selectedOdd = RandFuncs.Sample(odds);

        if (selectedOdd == 0)
        {
            if (other.tag == BaitTag)
            {
                // A FixedJoint with no connected body fixes the bait to the world. When a pull
                // exceeds breakForce, Unity removes the joint and the bait comes free; by default
                // that threshold falls between 100 and 1200.
                FixedJoint fj = other.gameObject.AddComponent<FixedJoint>();
                fj.breakForce = Random.Range(MinBreakForce, MaxBreakForce);

                if (DoLog)
                {
                    Debug.Log(string.Format("Snagged Hook on {0}!", gameObject.name));
                }
            }
        }
        else
        {
            // Colliders that are not bait also reach this message when the pick is not 0.
            if (DoLog)
            {
                Debug.Log("Did not snag object");
            }
        }
    }
}
