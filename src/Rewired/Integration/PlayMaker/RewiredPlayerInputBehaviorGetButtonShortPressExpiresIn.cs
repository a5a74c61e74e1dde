/*
 * Reads buttonShortPressExpiresIn from the Player's InputBehavior, taken from the inherited
 * Behavior property, and writes it into the float variable bound to storeValue.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Get and store the value of InputBehavior.buttonShortPressExpiresIn for a Player.")]
    public class RewiredPlayerInputBehaviorGetButtonShortPressExpiresIn : RewiredPlayerInputBehaviorFsmStateAction {

        [UIHint(UIHint.Variable)]
        [RequiredField]
        [Tooltip("Store the result in a float variable.")]
        public FsmFloat storeValue;

        public RewiredPlayerInputBehaviorGetButtonShortPressExpiresIn() : base() { }

        public override void Reset() {
            base.Reset();
            // The inherited settings are restored first, and then storeValue is set back to 0.
            this.storeValue = 0.0f;
        }

        protected override void DoUpdate() {
            // With no Behavior, nothing is read, and storeValue is left holding whatever it had
            // before.
            if(this.Behavior == null) return;
            this.storeValue.Value = this.Behavior.buttonShortPressExpiresIn;
        }
    }
}
