/*
 * Copies buttonLongPressTime from the Player's InputBehavior, reached through the inherited
 * Behavior property, into the float variable bound to storeValue.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Get and store the value of InputBehavior.buttonLongPressTime for a Player.")]
    public class RewiredPlayerInputBehaviorGetButtonLongPressTime : RewiredPlayerInputBehaviorFsmStateAction {

        [UIHint(UIHint.Variable)]
        [RequiredField]
        [Tooltip("Store the result in a float variable.")]
        public FsmFloat storeValue;

        public RewiredPlayerInputBehaviorGetButtonLongPressTime() : base() { }

        public override void Reset() {
            base.Reset();
            // base.Reset runs before storeValue is replaced by a float value of 0.
            this.storeValue = 0.0f;
        }

        protected override void DoUpdate() {
            // If Behavior is null, the method returns early and storeValue keeps its previous
            // content.
            if(this.Behavior == null) return;
            this.storeValue.Value = this.Behavior.buttonLongPressTime;
        }
    }
}
