/*
 * Reads buttonDoublePressSpeed from the Player's InputBehavior, taken from the inherited Behavior
 * property, and writes it into the float variable bound to storeValue.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Get and store the value of InputBehavior.buttonDoublePressSpeed for a Player.")]
    public class RewiredPlayerInputBehaviorGetButtonDoublePressSpeed : RewiredPlayerInputBehaviorFsmStateAction {

        [UIHint(UIHint.Variable)]
        [RequiredField]
        [Tooltip("Store the result in a float variable.")]
        public FsmFloat storeValue;

        public RewiredPlayerInputBehaviorGetButtonDoublePressSpeed() : base() { }

        public override void Reset() {
            base.Reset();
            // Restores the inherited settings through base.Reset, then sets storeValue back to 0.
            this.storeValue = 0.0f;
        }

        protected override void DoUpdate() {
            // With no Behavior, nothing is read and storeValue is left as it was.
            if(this.Behavior == null) return;
            this.storeValue.Value = this.Behavior.buttonDoublePressSpeed;
        }
    }
}
