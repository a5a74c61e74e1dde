/*
 * Sends the "Reset" event to the assigned PlayMaker state machine.
 */
using UnityEngine;

public class DordevexResetMarker : MonoBehaviour
{
    public PlayMakerFSM FSM;

    public void ResetFloat()
    {
        FSM.SendEvent("Reset");
    }
  
}
