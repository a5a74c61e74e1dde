/*
 * Writes the float held in value into mouseXYAxisSensitivity on the Player's InputBehavior,
 * reached through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.mouseXYAxisSensitivity for a Player.")]
    public class RewiredPlayerInputBehaviorSetMouseXYAxisSensitivity : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmFloat value;

        public RewiredPlayerInputBehaviorSetMouseXYAxisSensitivity() : base() { }

        public override void Reset() {
            base.Reset();
            // The inherited settings are reset first, and then value is set back to 0.
            this.value = 0.0f;
        }

        protected override void DoUpdate() {
            // If Behavior is null, the method returns early, and the sensitivity is not changed.
            if(this.Behavior == null) return;
            this.Behavior.mouseXYAxisSensitivity = this.value.Value;
        }
    }
}
