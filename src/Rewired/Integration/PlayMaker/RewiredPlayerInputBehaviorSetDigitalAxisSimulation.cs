/*
 * Assigns the bool in value to digitalAxisSimulation on the Player's InputBehavior, which is
 * reached through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.digitalAxisSimulation for a Player.")]
    public class RewiredPlayerInputBehaviorSetDigitalAxisSimulation : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmBool value;

        public RewiredPlayerInputBehaviorSetDigitalAxisSimulation() : base() { }

        public override void Reset() {
            base.Reset();
            // base.Reset restores the inherited fields before the flag is set back to false.
            this.value = false;
        }

        protected override void DoUpdate() {
            // When Behavior is null, the method returns, and the simulation flag is not changed.
            if(this.Behavior == null) return;
            this.Behavior.digitalAxisSimulation = this.value.Value;
        }
    }
}
