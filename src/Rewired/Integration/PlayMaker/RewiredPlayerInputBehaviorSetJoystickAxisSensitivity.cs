/*
 * Assigns the float in value to joystickAxisSensitivity on the Player's InputBehavior, which is
 * reached through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.joystickAxisSensitivity for a Player.")]
    public class RewiredPlayerInputBehaviorSetJoystickAxisSensitivity : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmFloat value;

        public RewiredPlayerInputBehaviorSetJoystickAxisSensitivity() : base() { }

        public override void Reset() {
            base.Reset();
            // base.Reset runs first, and then value is set back to 0.
            this.value = 0.0f;
        }

        protected override void DoUpdate() {
            // If Behavior is null, the method returns early, and the joystick sensitivity is not
            // changed.
            if(this.Behavior == null) return;
            this.Behavior.joystickAxisSensitivity = this.value.Value;
        }
    }
}
