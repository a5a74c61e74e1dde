/*
 * Checks whether every listed Bool variable is true, sends a pass or fail event to the state
 * machine and stores the result. The test runs once on entry, or every frame when everyFrame is
 * set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.Logic)]
    [Tooltip("Tests if all the given Bool Variables are True. Ability to send event if test fails")]
    public class BoolAllTrueTest : FsmStateAction
    {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        public FsmBool[] boolVariables;

        public FsmEvent sendPassEvent;

        public FsmEvent sendFailEvent;

        [UIHint(UIHint.Variable)]
        public FsmBool storeResult;

        public bool everyFrame;

        public override void Reset()
        {
            boolVariables = null;
            sendPassEvent = null;
            sendFailEvent = null;
            storeResult = null;
            everyFrame = false;
        }

        public override void OnEnter()
        {
            DoAllTrue();

            // With everyFrame set, the action stays active and OnUpdate repeats the test, sending
            // the pass or fail event again each frame.
            if (!everyFrame)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            DoAllTrue();
        }

        private void DoAllTrue()
        {
            // An empty list sends no event and leaves storeResult unchanged.
            if (boolVariables.Length == 0)
            {
                return;
            }

            var allTrue = true;
            for (int i = 0; i < boolVariables.Length; i++)
            {
                if (!boolVariables[i].Value)
                {
                    allTrue = false;
                    // The first false settles the result, so later entries are not read.
                    break;
                }
            }

            if (allTrue)
            {
                Fsm.Event(sendPassEvent);
            }
            else
            {
                Fsm.Event(sendFailEvent);
            }

            storeResult.Value = allTrue;
        }
    }
}
