/*
 * Assigns the float in value to customControllerAxisSensitivity on the Player's InputBehavior,
 * which is reached through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.customControllerAxisSensitivity for a Player.")]
    public class RewiredPlayerInputBehaviorSetCustomControllerAxisSensitivity : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmFloat value;

        public RewiredPlayerInputBehaviorSetCustomControllerAxisSensitivity() : base() { }

        public override void Reset() {
            base.Reset();
            // base.Reset runs before value is set back to 0, so the default write after a reset is
            // 0.
            this.value = 0.0f;
        }

        protected override void DoUpdate() {
            // If Behavior is null, the method returns without writing, and the sensitivity is not
            // changed.
            if(this.Behavior == null) return;
            this.Behavior.customControllerAxisSensitivity = this.value.Value;
        }
    }
}
