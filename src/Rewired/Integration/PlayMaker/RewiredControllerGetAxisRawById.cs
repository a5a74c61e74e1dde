/*
 * Stores the current axis value without calibration for the axis with the given element identifier
 * id, read through GetAxisRawById. ValidateVars lets through only controllers that are
 * ControllerWithAxes.
 */
using HutongGames.PlayMaker;
using Rewired;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the current raw axis value. Excludes calibration.")]
    public class RewiredControllerGetAxisRawById : RewiredControllerGetFloatFsmStateAction {
        
        [UIHint(UIHint.Variable)]
        [RequiredField]
        [Tooltip("Element identifier id.")]public FsmInt elementIdentifierId;
        
        protected override bool defaultValue_everyFrame { get { return true; } }
        
        public override void Reset() {
            base.Reset();
            elementIdentifierId = 0;
        }
        
        protected override void DoUpdate() {
            // A controller that passes the base checks but has no axes would make this cast throw,
            // so ValidateVars tests the type.
            UpdateStoreValue(((ControllerWithAxes)Controller).GetAxisRawById(elementIdentifierId.Value));
        }
        
        protected override bool ValidateVars() {
            if(!base.ValidateVars()) return false;
            if(!(Controller is ControllerWithAxes)) {
                LogError("Controller is an incompatible type.");
                return false;
            }
            return true;
        }
    }
}
