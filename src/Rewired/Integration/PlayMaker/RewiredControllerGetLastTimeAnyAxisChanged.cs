/*
 * Stores the last timestamp at which any axis of the selected controller changed state, using raw
 * or non-raw values as useRawValues selects. ValidateVars rejects controllers without axes before
 * the cast in DoUpdate.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Rewired;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the last timestamp any axis changed state. NOTE: If comparing time against current time, always compare to ReInput.time.unscaledTime.")]
    public class RewiredControllerGetLastTimeAnyAxisChanged : RewiredControllerGetFloatFsmStateAction {
        [Tooltip("Use raw axis values.")]
        public FsmBool useRawValues;

        /// <summary>
        /// The everyFrame default is false here, unlike the actions that read a single button or
        /// axis.
        /// </summary>
        protected override bool defaultValue_everyFrame { get { return false; } }

        public override void Reset() {
            base.Reset();
            // useRawValues resets to false, so non-raw axis values are compared unless the
            // variable is set.
            this.useRawValues = false;
        }

        protected override void DoUpdate() {
            // The cast relies on ValidateVars having accepted only a ControllerWithAxes. Any other
            // controller type reaching this line would throw InvalidCastException.
            this.UpdateStoreValue(((ControllerWithAxes)this.Controller).GetLastTimeAnyAxisChanged(this.useRawValues.Value));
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
