/*
 * Reads whether the controller's button with the given element identifier id is held and stores
 * the bool through UpdateStoreValue, by default on every update.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Rewired;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the button held state of the hardware button at the specified element identifier id. This will return TRUE as long as the button is held. This does not take into acount any controller mapping or Actions -- this is the unmapped physical button value only. Use the Player class to get button values mapped to Actions.")]
    public class RewiredControllerGetButtonById : RewiredControllerGetBoolFsmStateAction {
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
            // This action has no ValidateVars override. GetButtonById is called on Controller
            // directly, without a cast, so any controller that passes the base validation is used
            // as is.
            this.UpdateStoreValue(this.Controller.GetButtonById(this.elementIdentifierId.Value));
        }
    }
}
