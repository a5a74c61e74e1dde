using UnityEngine;

public class DordevexIapId : MonoBehaviour
{
    //This is the Iap ID that's passed out by the scrolling menu. This script is just a holder for it.
    public string IapId;
}
