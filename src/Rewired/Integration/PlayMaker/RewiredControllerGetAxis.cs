/*
 * Reads one axis of the selected controller by axis index and hands the float to the inherited
 * UpdateStoreValue, by default on every update. ValidateVars checks that the controller has axes,
 * which the cast in DoUpdate relies on.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Rewired;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the current axis value.")]
    public class RewiredControllerGetAxis : RewiredControllerGetFloatFsmStateAction {
        [Tooltip("Axis index.")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        public FsmInt axisIndex;

        protected override bool defaultValue_everyFrame { get { return true; } }

        public override void Reset() {
            base.Reset();
            this.axisIndex = 0;
        }

        protected override void DoUpdate() {
            // If Controller is not a ControllerWithAxes, this cast throws InvalidCastException.
            // The type check in ValidateVars is what turns that case into a logged error instead.
            this.UpdateStoreValue(((ControllerWithAxes)this.Controller).GetAxis(this.axisIndex.Value));
        }

        protected override bool ValidateVars() {
            if (!base.ValidateVars()) return false;
            if (!(Controller is ControllerWithAxes)) {
                base.LogError("Controller is an incompatible type.");
                return false;
            }
            return true;
        }
    }
}
