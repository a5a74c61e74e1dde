/*
 * Copies buttonDeadZone from the Player's InputBehavior, reached through the inherited Behavior
 * property, into the float variable bound to storeValue.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Get and store the value of InputBehavior.buttonDeadZone for a Player.")]
    public class RewiredPlayerInputBehaviorGetButtonDeadZone : RewiredPlayerInputBehaviorFsmStateAction {

        [UIHint(UIHint.Variable)]
        [RequiredField]
        [Tooltip("Store the result in a float variable.")]
        public FsmFloat storeValue;

        public RewiredPlayerInputBehaviorGetButtonDeadZone() : base() { }

        public override void Reset() {
            base.Reset();
            // base.Reset runs first, and then storeValue is replaced by a float value of 0.
            this.storeValue = 0.0f;
        }

        protected override void DoUpdate() {
            // When Behavior is null, the method returns at once and storeValue keeps its previous
            // value.
            if(this.Behavior == null) return;
            this.storeValue.Value = this.Behavior.buttonDeadZone;
        }
    }
}
