/*
 * Writes the float held in value into buttonDeadZone on the Player's InputBehavior, reached
 * through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.buttonDeadZone for a Player.")]
    public class RewiredPlayerInputBehaviorSetButtonDeadZone : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmFloat value;

        public RewiredPlayerInputBehaviorSetButtonDeadZone() : base() { }

        public override void Reset() {
            base.Reset();
            // The inherited settings are reset first, and then the value to write goes back to 0.
            this.value = 0.0f;
        }

        protected override void DoUpdate() {
            // If Behavior is null, the method returns and the setting is not changed.
            if(this.Behavior == null) return;
            this.Behavior.buttonDeadZone = this.value.Value;
        }
    }
}
