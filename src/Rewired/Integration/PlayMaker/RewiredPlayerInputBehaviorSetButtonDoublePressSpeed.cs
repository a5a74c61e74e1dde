/*
 * Assigns the float in value to buttonDoublePressSpeed on the Player's InputBehavior, which is
 * reached through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.buttonDoublePressSpeed for a Player.")]
    public class RewiredPlayerInputBehaviorSetButtonDoublePressSpeed : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmFloat value;

        public RewiredPlayerInputBehaviorSetButtonDoublePressSpeed() : base() { }

        public override void Reset() {
            base.Reset();
            // base.Reset runs before the value to write is set back to 0.
            this.value = 0.0f;
        }

        protected override void DoUpdate() {
            // With no Behavior, nothing is assigned, and the Player's setting is not changed.
            if(this.Behavior == null) return;
            this.Behavior.buttonDoublePressSpeed = this.value.Value;
        }
    }
}
