/*
 * Reads the just-released state of the button with the given element identifier id and stores the
 * bool through UpdateStoreValue.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Rewired;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the button just released state of the hardware button at the specified element identifier id. This will only return TRUE only on the first frame the button is released This does not take into acount any controller mapping or Actions -- this is the unmapped physical button value only. Use the Player class to get button values mapped to Actions.")]
    public class RewiredControllerGetButtonUpById : RewiredControllerGetBoolFsmStateAction {
        [Tooltip("Element identifier id.")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        public FsmInt elementIdentifierId;

        /// <summary>
        /// Defaults to every update, so the stored value is refreshed frame by frame; a release
        /// that is true for a single frame is picked up in that frame rather than sampled once.
        /// </summary>
        protected override bool defaultValue_everyFrame { get { return true; } }

        public override void Reset() {
            base.Reset();
            this.elementIdentifierId = 0;
        }

        protected override void DoUpdate() {
            this.UpdateStoreValue(this.Controller.GetButtonUpById(this.elementIdentifierId.Value));
        }
    }
}
