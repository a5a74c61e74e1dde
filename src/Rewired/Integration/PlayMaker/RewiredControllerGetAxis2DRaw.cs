/*
 * Fetches the 2D axis vector at axis2DIndex without calibration from the Controller and stores it
 * through UpdateStoreValue. The Controller must pass the base validation and must also be a
 * ControllerWithAxes.
 */
using HutongGames.PlayMaker;
using Rewired;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the current raw 2D axis value. Excludes calibration.")]
    public class RewiredControllerGetAxis2DRaw : RewiredControllerGetVector2FsmStateAction {
        
        [UIHint(UIHint.Variable)]
        [RequiredField]
        [Tooltip("Axis2D index.")]public FsmInt axis2DIndex;
        
        protected override bool defaultValue_everyFrame { get { return true; } }
        
        public override void Reset() {
            base.Reset();
            // Runs after the base reset of its own fields; the int converts implicitly to a new
            // FsmInt holding 0.
            axis2DIndex = 0;
        }
        
        protected override void DoUpdate() {
            UpdateStoreValue(((ControllerWithAxes)Controller).GetAxis2DRaw(axis2DIndex.Value));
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
