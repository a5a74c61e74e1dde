/*
 * Writes the bool held in value into digitalAxisSnap on the Player's InputBehavior, reached
 * through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.digitalAxisSnap for a Player.")]
    public class RewiredPlayerInputBehaviorSetDigitalAxisSnap : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmBool value;

        public RewiredPlayerInputBehaviorSetDigitalAxisSnap() : base() { }

        public override void Reset() {
            base.Reset();
            // The inherited settings are reset first, and then the flag to write is set to false.
            this.value = false;
        }

        protected override void DoUpdate() {
            // With no Behavior, nothing is assigned, and the snap flag keeps its state.
            if(this.Behavior == null) return;
            this.Behavior.digitalAxisSnap = this.value.Value;
        }
    }
}
