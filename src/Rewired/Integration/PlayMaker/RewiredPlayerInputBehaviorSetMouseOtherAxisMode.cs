/*
 * Converts the int in value to a MouseOtherAxisMode and writes it to the Player's InputBehavior,
 * which is reached through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.mouseOtherAxisMode for a Player.")]
    public class RewiredPlayerInputBehaviorSetMouseOtherAxisMode : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Store the result in an int variable.")]
        public FsmInt value;

        public RewiredPlayerInputBehaviorSetMouseOtherAxisMode() : base() { }

        public override void Reset() {
            base.Reset();
            // The inherited fields are restored first, and then value is set to 0.
            this.value = 0;
        }

        protected override void DoUpdate() {
            if(this.Behavior == null) return;
            // The cast does no range check, so any int is stored as is; for example, 0 becomes the
            // enum value whose underlying number is 0.
            this.Behavior.mouseOtherAxisMode = (MouseOtherAxisMode)this.value.Value;
        }
    }
}
