/*
 * Assigns the bool in value to digitalAxisInstantReverse on the Player's InputBehavior, which is
 * reached through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.digitalAxisInstantReverse for a Player.")]
    public class RewiredPlayerInputBehaviorSetDigitalAxisInstantReverse : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmBool value;

        public RewiredPlayerInputBehaviorSetDigitalAxisInstantReverse() : base() { }

        public override void Reset() {
            base.Reset();
            // base.Reset runs first, and then the flag to write goes back to false.
            this.value = false;
        }

        protected override void DoUpdate() {
            // If Behavior is null, nothing is written, and the Player's flag keeps its current
            // state.
            if(this.Behavior == null) return;
            this.Behavior.digitalAxisInstantReverse = this.value.Value;
        }
    }
}
