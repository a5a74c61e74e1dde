/*
 * Converts a button's element identifier id into that button's index on the selected controller
 * and stores the int through UpdateStoreValue, by default on every update.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Rewired;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the index of the Button with the specified element idenfitier id.")]
    public class RewiredControllerGetButtonIndexById : RewiredControllerGetIntFsmStateAction {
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
            // The id is read from the FSM variable on each call, so changing the variable changes
            // which button's index is stored on the next update.
            this.UpdateStoreValue(this.Controller.GetButtonIndexById(this.elementIdentifierId.Value));
        }
    }
}
