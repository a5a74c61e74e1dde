/*
 * Copies buttonDownBuffer from the Player's InputBehavior, reached through the inherited Behavior
 * property, into the float variable bound to storeValue.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Get and store the value of InputBehavior.buttonDownBuffer for a Player.")]
    public class RewiredPlayerInputBehaviorGetButtonDownBuffer : RewiredPlayerInputBehaviorFsmStateAction {

        [UIHint(UIHint.Variable)]
        [RequiredField]
        [Tooltip("Store the result in a float variable.")]
        public FsmFloat storeValue;

        public RewiredPlayerInputBehaviorGetButtonDownBuffer() : base() { }

        public override void Reset() {
            base.Reset();
            // base.Reset restores the inherited fields before storeValue is set to 0.
            this.storeValue = 0.0f;
        }

        protected override void DoUpdate() {
            // A null Behavior ends the update early, so storeValue keeps its previous value.
            if(this.Behavior == null) return;
            this.storeValue.Value = this.Behavior.buttonDownBuffer;
        }
    }
}
