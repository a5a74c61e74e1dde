/*
 * Addresses an axis by element identifier id and stores the float from GetAxisRawTimeInactiveById
 * through UpdateStoreValue, after ValidateVars has confirmed the Controller is a
 * ControllerWithAxes.
 */
using HutongGames.PlayMaker;
using Rewired;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("")]
    public class RewiredControllerGetAxisRawTimeInactiveById : RewiredControllerGetFloatFsmStateAction {
        
        [Tooltip("Element identifier id.")]
        [UIHint(UIHint.Variable)]
        [RequiredField]
        public FsmInt elementIdentifierId;
        
        /// <summary>
        /// Defaults everyFrame to false.
        /// </summary>
        protected override bool defaultValue_everyFrame { get { return false; } }
        
        public override void Reset() {
            base.Reset();
            elementIdentifierId = 0;
        }
        
        protected override void DoUpdate() {
            // Throws if reached with a controller of another type, since the cast is not checked
            // here.
            UpdateStoreValue(((ControllerWithAxes)Controller).GetAxisRawTimeInactiveById(elementIdentifierId.Value));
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
