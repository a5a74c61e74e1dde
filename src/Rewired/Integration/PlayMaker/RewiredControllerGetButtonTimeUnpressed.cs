/*
 * Stores, as a float through UpdateStoreValue, how long the button at the given index has been
 * inactive, refreshed by default on every update.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Rewired;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the length of time the button at index has been inactive.")]
    public class RewiredControllerGetButtonTimeUnpressed : RewiredControllerGetFloatFsmStateAction {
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
            // Button queries like this one are made on Controller itself, so no ControllerWithAxes
            // cast or added validation is involved.
            this.UpdateStoreValue(this.Controller.GetButtonTimeUnpressed(this.buttonIndex.Value));
        }
    }
}
