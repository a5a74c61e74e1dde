/*
 * Reads whether the button with the given element identifier id was held in the previous frame and
 * stores the bool through UpdateStoreValue, by default on every update.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Rewired;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the previous button held state of the hardware button at the specified index. This will return TRUE if the button was held in the previous frame. This does not take into acount any controller mapping or Actions -- this is the unmapped physical button value only. Use the Player class to get button values mapped to Actions.")]
    public class RewiredControllerGetButtonPrevById : RewiredControllerGetBoolFsmStateAction {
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
            // The variable's value is passed to GetButtonPrevById as an element identifier id. A
            // button index placed in this variable is not translated. The call works on Controller
            // without a cast, so the base validation alone applies.
            this.UpdateStoreValue(this.Controller.GetButtonPrevById(this.elementIdentifierId.Value));
        }
    }
}
