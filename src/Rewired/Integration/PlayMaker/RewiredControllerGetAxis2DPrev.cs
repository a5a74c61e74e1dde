/*
 * Reads the previous frame's 2D axis at axis2DIndex through ControllerWithAxes.GetAxis2DPrev and
 * stores it via the base UpdateStoreValue. ValidateVars keeps out controllers that have no axes.
 */
using HutongGames.PlayMaker;
using Rewired;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the 2D axis value from the previous frame.")]
    public class RewiredControllerGetAxis2DPrev : RewiredControllerGetVector2FsmStateAction {
        
        [RequiredField]
        [Tooltip("Axis2D index.")]
        [UIHint(UIHint.Variable)]public FsmInt axis2DIndex;
        
        /// <summary>
        /// Overrides the base default for everyFrame to true.
        /// </summary>
        protected override bool defaultValue_everyFrame { get { return true; } }
        
        public override void Reset() {
            base.Reset();
            axis2DIndex = 0;
        }
        
        protected override void DoUpdate() {
            UpdateStoreValue(((ControllerWithAxes)Controller).GetAxis2DPrev(axis2DIndex.Value));
        }
        
        /// <summary>
        /// The base checks run first, and a failure there returns false before the type test is
        /// reached.
        /// </summary>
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
