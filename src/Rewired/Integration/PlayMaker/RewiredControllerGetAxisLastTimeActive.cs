/*
 * Stores the float from GetAxisLastTimeActive for the axis at axisIndex on the Controller. It uses
 * the base UpdateStoreValue after ValidateVars has required a ControllerWithAxes.
 */
using HutongGames.PlayMaker;
using Rewired;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("")]
    public class RewiredControllerGetAxisLastTimeActive : RewiredControllerGetFloatFsmStateAction {
        
        [UIHint(UIHint.Variable)]
        [RequiredField]
        [Tooltip("Axis index.")]public FsmInt axisIndex;
        
        /// <summary>
        /// False, unlike the axis value actions, so everyFrame starts off for this time query.
        /// </summary>
        protected override bool defaultValue_everyFrame { get { return false; } }
        
        public override void Reset() {
            base.Reset();
            axisIndex = 0;
        }
        
        protected override void DoUpdate() {
            // axisIndex is a position, not an element identifier id; the id-based action in this
            // set takes the id.
            UpdateStoreValue(((ControllerWithAxes)Controller).GetAxisLastTimeActive(axisIndex.Value));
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
