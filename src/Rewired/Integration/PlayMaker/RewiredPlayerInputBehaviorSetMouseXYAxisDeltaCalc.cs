/*
 * Converts the int in value to a MouseXYAxisDeltaCalc and assigns it to the Player's
 * InputBehavior, which is reached through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.mouseXYAxisDeltaCalc for a Player.")]
    public class RewiredPlayerInputBehaviorSetMouseXYAxisDeltaCalc : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Store the result in an int variable.")]
        public FsmInt value;

        public RewiredPlayerInputBehaviorSetMouseXYAxisDeltaCalc() : base() { }

        public override void Reset() {
            base.Reset();
            // The inherited settings are reset first, and then value is set to 0.
            this.value = 0;
        }

        protected override void DoUpdate() {
            if(this.Behavior == null) return;
            // The int is cast straight to the enum without a range check, so a value such as 0
            // maps to the member whose underlying number is 0.
            this.Behavior.mouseXYAxisDeltaCalc = (MouseXYAxisDeltaCalc)this.value.Value;
        }
    }
}
