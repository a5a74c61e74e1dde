/*
 * Compares the running platform with a chosen one when a PlayMaker state is entered. It sends the
 * configured event on a match and finishes either way, so a state holds one such action per
 * platform it needs to branch on.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.System)]
[HutongGames.PlayMaker.Tooltip("Check which platform we are running, useful to set various type of input corresponding to platform used use one action per platform")]
public class CheckPlatform : FsmStateAction
{
    public RuntimePlatform platform;

    public FsmEvent platformEvent;

    public override void Reset()
    {
        // The default target is the macOS editor; on any other platform the action finishes
        // without sending an event.
        platform = RuntimePlatform.OSXEditor;
        platformEvent = null;
    }

    public override void OnEnter()
    {
        DoCheckPlatform();
        Finish();
    }

    private void DoCheckPlatform()
    {
        if (Application.platform == platform)
        {
            Fsm.Event(platformEvent);
        }
    }
}
