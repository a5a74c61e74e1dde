/*
 * Reads one axis of the selected controller, found by element identifier id rather than by
 * position, and passes the float to UpdateStoreValue, by default on every update.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Rewired;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the current axis value.")]
    public class RewiredControllerGetAxisById : RewiredControllerGetFloatFsmStateAction {
        [Tooltip("Element identifier id.")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        public FsmInt elementIdentifierId;

        protected override bool defaultValue_everyFrame { get { return true; } }

        public override void Reset() {
            base.Reset();
            this.elementIdentifierId = 0;
        }

        protected override void DoUpdate() {
            this.UpdateStoreValue(((ControllerWithAxes)this.Controller).GetAxisById(this.elementIdentifierId.Value));
        }

        protected override bool ValidateVars() {
            // Base validation runs first, and its failure returns false at once. Only after it
            // passes is Controller tested for ControllerWithAxes, the type the DoUpdate cast needs
            // to avoid an InvalidCastException.
            if (!base.ValidateVars()) return false;
            if (!(Controller is ControllerWithAxes)) {
                base.LogError("Controller is an incompatible type.");
                return false;
            }
            return true;
        }
    }
}
