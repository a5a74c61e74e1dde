/*
 * Holds a title and message as PlayMaker strings and finishes as soon as its state is entered.
 */
using HutongGames.PlayMaker;

[ActionCategory("DORDEVEX")]
[Tooltip("Show UI Message Box")]
public class ShowUIMessageBox : FsmStateAction
{
    public FsmString title;

    public FsmString message;

    public override void OnEnter()
    {
        Finish();
    }
}
