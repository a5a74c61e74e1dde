/*
 * Maps an element identifier id to the position of that axis on the Controller and stores the int
 * result through the base UpdateStoreValue. Only controllers that are ControllerWithAxes pass
 * ValidateVars.
 */
using HutongGames.PlayMaker;
using Rewired;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the index of the Axis with the specified element idenfitier id.")]
    public class RewiredControllerGetAxisIndexById : RewiredControllerGetIntFsmStateAction {
        
        [Tooltip("Element identifier id.")]
        [UIHint(UIHint.Variable)]
        [RequiredField]
        public FsmInt elementIdentifierId;
        
        /// <summary>
        /// Defaults everyFrame to true.
        /// </summary>
        protected override bool defaultValue_everyFrame { get { return true; } }
        
        public override void Reset() {
            base.Reset();
            // The id resets to 0; the result for an id the controller lacks is decided by
            // GetAxisIndexById.
            elementIdentifierId = 0;
        }
        
        protected override void DoUpdate() {
            UpdateStoreValue(((ControllerWithAxes)Controller).GetAxisIndexById(elementIdentifierId.Value));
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
