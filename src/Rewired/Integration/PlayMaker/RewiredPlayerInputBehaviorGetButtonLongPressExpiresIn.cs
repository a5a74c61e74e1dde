/*
 * Reads buttonLongPressExpiresIn from the Player's InputBehavior, taken from the inherited
 * Behavior property, and stores it in the float variable bound to storeValue.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Get and store the value of InputBehavior.buttonLongPressExpiresIn for a Player.")]
    public class RewiredPlayerInputBehaviorGetButtonLongPressExpiresIn : RewiredPlayerInputBehaviorFsmStateAction {

        [UIHint(UIHint.Variable)]
        [RequiredField]
        [Tooltip("Store the result in a float variable.")]
        public FsmFloat storeValue;

        public RewiredPlayerInputBehaviorGetButtonLongPressExpiresIn() : base() { }

        public override void Reset() {
            base.Reset();
            // The inherited fields are reset first, and then storeValue is set to 0.
            this.storeValue = 0.0f;
        }

        protected override void DoUpdate() {
            // When Behavior is null, the method returns without writing, and storeValue keeps its
            // last value.
            if(this.Behavior == null) return;
            this.storeValue.Value = this.Behavior.buttonLongPressExpiresIn;
        }
    }
}
