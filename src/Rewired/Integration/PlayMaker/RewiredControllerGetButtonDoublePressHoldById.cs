/*
 * Reports whether the button with a given element identifier id has been double-pressed and is
 * still held, storing the bool through UpdateStoreValue, by default on every update. The optional
 * speed decides which GetButtonDoublePressHoldById overload is called.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Rewired;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the double press and hold state of the button at the specified element identifier id. This will return TRUE after the double press is detected and for as long as the button is held thereafter.")]
    public class RewiredControllerGetButtonDoublePressHoldById : RewiredControllerGetBoolFsmStateAction {
        [Tooltip("Element identifier id.")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        public FsmInt elementIdentifierId;
        [Tooltip("The speed at which the button must be pressed twice in seconds in order to be considered a double press. If 0 or less, the default speed will be used.")]
        public FsmFloat speed;

        protected override bool defaultValue_everyFrame { get { return true; } }

        public override void Reset() {
            base.Reset();
            this.elementIdentifierId = 0;
            // Speed resets to 0, so the id-only overload is used until a positive speed is
            // assigned.
            this.speed = 0.0f;
        }

        protected override void DoUpdate() {
            // Only a positive speed is forwarded; 0.4 reaches the two-argument overload unchanged.
            // A speed of 0, a negative speed or NaN all make the negated comparison true, so the
            // id-only overload runs and the speed value is ignored.
            bool result = !(this.speed.Value > 0.0f)
                ? this.Controller.GetButtonDoublePressHoldById(this.elementIdentifierId.Value)
                : this.Controller.GetButtonDoublePressHoldById(this.elementIdentifierId.Value, this.speed.Value);
            this.UpdateStoreValue(result);
        }
    }
}
