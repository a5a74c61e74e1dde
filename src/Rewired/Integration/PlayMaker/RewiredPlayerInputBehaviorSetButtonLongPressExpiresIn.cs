/*
 * Assigns the float in value to buttonLongPressExpiresIn on the Player's InputBehavior, which is
 * reached through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.buttonLongPressExpiresIn for a Player.")]
    public class RewiredPlayerInputBehaviorSetButtonLongPressExpiresIn : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmFloat value;

        public RewiredPlayerInputBehaviorSetButtonLongPressExpiresIn() : base() { }

        public override void Reset() {
            base.Reset();
            // base.Reset runs first, and then the value to write goes back to 0.
            this.value = 0.0f;
        }

        protected override void DoUpdate() {
            // If Behavior is null, the method returns early and leaves the Player's setting as it
            // was.
            if(this.Behavior == null) return;
            this.Behavior.buttonLongPressExpiresIn = this.value.Value;
        }
    }
}
