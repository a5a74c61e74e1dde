/*
 * Stores, as a float through UpdateStoreValue, the timestamp at which the button with the given
 * element identifier id was last inactive, refreshed by default on every update.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Rewired;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the last timestamp the button with the element identifier id was inactive.")]
    public class RewiredControllerGetButtonLastTimeUnpressedById : RewiredControllerGetFloatFsmStateAction {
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
            // The value is used as an element identifier id, not a button index. The call is made
            // on Controller directly, without a cast, so the base validation alone applies.
            this.UpdateStoreValue(this.Controller.GetButtonLastTimeUnpressedById(this.elementIdentifierId.Value));
        }
    }
}
