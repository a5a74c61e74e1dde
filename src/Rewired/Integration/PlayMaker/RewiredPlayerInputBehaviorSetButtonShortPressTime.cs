/*
 * Writes the float held in value into buttonShortPressTime on the Player's InputBehavior, reached
 * through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.buttonShortPressTime for a Player.")]
    public class RewiredPlayerInputBehaviorSetButtonShortPressTime : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmFloat value;

        public RewiredPlayerInputBehaviorSetButtonShortPressTime() : base() { }

        public override void Reset() {
            base.Reset();
            // The inherited settings are reset first, and then the value to write goes back to 0.
            this.value = 0.0f;
        }

        protected override void DoUpdate() {
            // A null Behavior ends the update early, so the setting is not changed.
            if(this.Behavior == null) return;
            this.Behavior.buttonShortPressTime = this.value.Value;
        }
    }
}
