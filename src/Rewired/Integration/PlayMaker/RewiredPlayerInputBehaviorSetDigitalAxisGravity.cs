/*
 * Writes the float held in value into digitalAxisGravity on the Player's InputBehavior, reached
 * through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.digitalAxisGravity for a Player.")]
    public class RewiredPlayerInputBehaviorSetDigitalAxisGravity : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmFloat value;

        public RewiredPlayerInputBehaviorSetDigitalAxisGravity() : base() { }

        public override void Reset() {
            base.Reset();
            // The inherited fields are restored first, and then value is set to 0.
            this.value = 0.0f;
        }

        protected override void DoUpdate() {
            // With no Behavior, the method returns early, and the gravity setting is not changed.
            if(this.Behavior == null) return;
            this.Behavior.digitalAxisGravity = this.value.Value;
        }
    }
}
