/*
 * Chooses an axis by element identifier id and stores the float from GetAxisTimeActiveById with
 * UpdateStoreValue, after ValidateVars has required a ControllerWithAxes.
 */
using HutongGames.PlayMaker;
using Rewired;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("")]
    public class RewiredControllerGetAxisTimeActiveById : RewiredControllerGetFloatFsmStateAction {
        
        [UIHint(UIHint.Variable)]
        [Tooltip("Element identifier id.")]
        [RequiredField]
        public FsmInt elementIdentifierId;
        
        /// <summary>
        /// everyFrame defaults to false.
        /// </summary>
        protected override bool defaultValue_everyFrame { get { return false; } }
        
        public override void Reset() {
            base.Reset();
            elementIdentifierId = 0;
        }
        
        protected override void DoUpdate() {
            // The id is passed straight to the Rewired call, which decides the result for an id
            // the controller lacks.
            UpdateStoreValue(((ControllerWithAxes)Controller).GetAxisTimeActiveById(elementIdentifierId.Value));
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
