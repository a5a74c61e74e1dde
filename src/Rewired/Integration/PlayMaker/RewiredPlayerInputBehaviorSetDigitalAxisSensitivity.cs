/*
 * Writes the float held in value into digitalAxisSensitivity on the Player's InputBehavior,
 * reached through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.digitalAxisSensitivity for a Player.")]
    public class RewiredPlayerInputBehaviorSetDigitalAxisSensitivity : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmFloat value;

        public RewiredPlayerInputBehaviorSetDigitalAxisSensitivity() : base() { }

        public override void Reset() {
            base.Reset();
            // The inherited settings are reset first, and then value is set back to 0.
            this.value = 0.0f;
        }

        protected override void DoUpdate() {
            // A null Behavior makes the method return before writing, so the sensitivity is not
            // changed.
            if(this.Behavior == null) return;
            this.Behavior.digitalAxisSensitivity = this.value.Value;
        }
    }
}
