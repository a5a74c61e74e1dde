/*
 * Reads mouseOtherAxisSensitivity from the Player's InputBehavior, taken from the inherited
 * Behavior property, and copies it into the float variable bound to storeValue on each update.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    /// <summary>
    /// Read-only counterpart of RewiredPlayerInputBehaviorSetMouseOtherAxisSensitivity.
    /// </summary>
    [ActionCategory("Rewired")]
    [Tooltip("Get and store the value of InputBehavior.mouseOtherAxisSensitivity for a Player.")]
    public class RewiredPlayerInputBehaviorGetMouseOtherAxisSensitivity : RewiredPlayerInputBehaviorFsmStateAction {

        [UIHint(UIHint.Variable)]
        [RequiredField]
        [Tooltip("Store the result in a float variable.")]
        public FsmFloat storeValue;

        public RewiredPlayerInputBehaviorGetMouseOtherAxisSensitivity() : base() { }

        public override void Reset() {
            base.Reset();
            // base.Reset runs first so that the inherited fields are restored, and then storeValue
            // is replaced by a float value of 0.
            this.storeValue = 0.0f;
        }

        protected override void DoUpdate() {
            // When Behavior is null, the method returns without touching storeValue, which keeps
            // its earlier value.
            if(this.Behavior == null) return;
            this.storeValue.Value = this.Behavior.mouseOtherAxisSensitivity;
        }
    }
}
