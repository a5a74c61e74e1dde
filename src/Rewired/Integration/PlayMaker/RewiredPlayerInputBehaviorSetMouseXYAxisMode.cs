/*
 * Converts the int in value to a MouseXYAxisMode and writes it to the Player's InputBehavior,
 * which is reached through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.mouseXYAxisMode for a Player.")]
    public class RewiredPlayerInputBehaviorSetMouseXYAxisMode : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Store the result in an int variable.")]
        public FsmInt value;

        public RewiredPlayerInputBehaviorSetMouseXYAxisMode() : base() { }

        public override void Reset() {
            base.Reset();
            // base.Reset restores the inherited fields before value is set to 0.
            this.value = 0;
        }

        protected override void DoUpdate() {
            if(this.Behavior == null) return;
            // The cast does not check the range, so the int is stored as whatever enum value has
            // that underlying number.
            this.Behavior.mouseXYAxisMode = (MouseXYAxisMode)this.value.Value;
        }
    }
}
