/*
 * Writes the float held in value into buttonDownBuffer on the Player's InputBehavior, reached
 * through the inherited Behavior property.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Set the value of InputBehavior.buttonDownBuffer for a Player.")]
    public class RewiredPlayerInputBehaviorSetButtonDownBuffer : RewiredPlayerInputBehaviorFsmStateAction {

        [RequiredField]
        [Tooltip("Set the value.")]
        public FsmFloat value;

        public RewiredPlayerInputBehaviorSetButtonDownBuffer() : base() { }

        public override void Reset() {
            base.Reset();
            // The inherited fields are restored first, and then value is set to 0.
            this.value = 0.0f;
        }

        protected override void DoUpdate() {
            // A null Behavior makes the method return before writing, so the setting is not
            // changed.
            if(this.Behavior == null) return;
            this.Behavior.buttonDownBuffer = this.value.Value;
        }
    }
}
