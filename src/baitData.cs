using UnityEngine;

/// <summary>
/// The bait and rig on a rod's bait object ("rod1Bait".."rod3Bait"), set by the tackle setup and read when a fish
/// takes the bait.
/// </summary>
public class baitData : MonoBehaviour
{
    public string baitName;
    public string RigType;
}
