/*
 * Finishes as soon as its state is entered; it reads and saves nothing.
 */
using HutongGames.PlayMaker;

[ActionCategory("DORDEVEX")]
[Tooltip("Save an Int from Playerprefs to iCloud")]
public class SaveIcloudIntFromPlayerprefs : FsmStateAction
{
    public override void OnEnter()
    {
        Finish();
    }
}
