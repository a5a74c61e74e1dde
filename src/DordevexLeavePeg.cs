/*
 * Asks for confirmation before leaving a peg. On Yes it fires EventName on the given PlayMaker
 * FSM, hides the leave button and pause menu, and broadcasts a message to reset the bait rig
 * selection.
 */
using UnityEngine;
using PoqXert.MessageBox;

public class DordevexLeavePeg : MonoBehaviour
{
    public PlayMakerFSM Fsm;
    public string EventName;
    public GameObject PauseMenu;
    public GameObject LeavePegButton;

    public void Clicked()
    {

        MsgBox.Show(0, I2.Loc.ScriptLocalization.Get("Are you sure Peg"), I2.Loc.ScriptLocalization.Get("Confirmation Required"), MsgBoxButtons.YES_NO, MsgBoxStyle.Question, OKPressed, true, I2.Loc.ScriptLocalization.Get("Yes"), I2.Loc.ScriptLocalization.Get("No"), string.Empty);
    }

    public void OKPressed(int id, DialogResult btn)
    {
        if (btn == DialogResult.YES)
        {

            // The FSM event is sent before the UI is hidden; a No answer changes nothing and only
            // closes the box.
            Fsm.Fsm.Event(EventName);

            LeavePegButton.SetActive(false);
            PauseMenu.SetActive(false);
            com.ootii.Messages.MessageDispatcher.SendMessage("Reset Bait Rig Selection");

        }

        MsgBox.Close();

    }
}
