/*
 * Writes the float held in value into mouseOtherAxisSensitivity on the Player's InputBehavior,
 * reached through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.mouseOtherAxisSensitivity for a Player.")]
    public class RewiredPlayerInputBehaviorSetMouseOtherAxisSensitivity : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmFloat value;

        public RewiredPlayerInputBehaviorSetMouseOtherAxisSensitivity() : base() { }

        public override void Reset() {
            base.Reset();
            // base.Reset runs before value is set back to 0.
            this.value = 0.0f;
        }

        protected override void DoUpdate() {
            // When Behavior is null, the method returns, and nothing is written; this is the
            // setter that the Get action of the same name mirrors.
            if(this.Behavior == null) return;
            this.Behavior.mouseOtherAxisSensitivity = this.value.Value;
        }
    }
}
