/*
 * Stores, as a float through UpdateStoreValue, the timestamp at which the button at the given
 * index was last active, refreshed by default on every update.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Rewired;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the last timestamp the button at index was active.")]
    public class RewiredControllerGetButtonLastTimePressed : RewiredControllerGetFloatFsmStateAction {
        [Tooltip("Button index.")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        public FsmInt buttonIndex;

        protected override bool defaultValue_everyFrame { get { return true; } }

        public override void Reset() {
            base.Reset();
            this.buttonIndex = 0;
        }

        protected override void DoUpdate() {
            // No cast or extra validation is needed, unlike in the axis actions, because
            // GetButtonLastTimePressed is called on Controller itself.
            this.UpdateStoreValue(this.Controller.GetButtonLastTimePressed(this.buttonIndex.Value));
        }
    }
}
