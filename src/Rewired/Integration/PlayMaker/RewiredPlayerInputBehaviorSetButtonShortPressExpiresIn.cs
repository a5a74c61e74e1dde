/*
 * Assigns the float in value to buttonShortPressExpiresIn on the Player's InputBehavior, which is
 * reached through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.buttonShortPressExpiresIn for a Player.")]
    public class RewiredPlayerInputBehaviorSetButtonShortPressExpiresIn : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmFloat value;

        public RewiredPlayerInputBehaviorSetButtonShortPressExpiresIn() : base() { }

        public override void Reset() {
            base.Reset();
            // base.Reset restores the inherited fields first, and then value is set to 0.
            this.value = 0.0f;
        }

        protected override void DoUpdate() {
            // If Behavior is null, nothing is written, and the Player's setting keeps its current
            // value.
            if(this.Behavior == null) return;
            this.Behavior.buttonShortPressExpiresIn = this.value.Value;
        }
    }
}
