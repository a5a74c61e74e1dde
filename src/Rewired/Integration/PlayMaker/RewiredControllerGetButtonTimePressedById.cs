/*
 * Stores, as a float through UpdateStoreValue, how long the button with the given element
 * identifier id has been active, refreshed by default on every update.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Rewired;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the length of time the button with the element identifier id has been active.")]
    public class RewiredControllerGetButtonTimePressedById : RewiredControllerGetFloatFsmStateAction {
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
            // The variable is interpreted as an element identifier id, not an index. The call goes
            // to Controller directly, so only the base validation guards it.
            this.UpdateStoreValue(this.Controller.GetButtonTimePressedById(this.elementIdentifierId.Value));
        }
    }
}
