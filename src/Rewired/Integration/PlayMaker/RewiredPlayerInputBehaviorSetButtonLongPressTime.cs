/*
 * Writes the float held in value into buttonLongPressTime on the Player's InputBehavior, reached
 * through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.buttonLongPressTime for a Player.")]
    public class RewiredPlayerInputBehaviorSetButtonLongPressTime : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmFloat value;

        public RewiredPlayerInputBehaviorSetButtonLongPressTime() : base() { }

        public override void Reset() {
            base.Reset();
            // The inherited settings are reset before value is set back to 0.
            this.value = 0.0f;
        }

        protected override void DoUpdate() {
            // With no Behavior, the method returns, and nothing on the Player is changed.
            if(this.Behavior == null) return;
            this.Behavior.buttonLongPressTime = this.value.Value;
        }
    }
}
