/*
 * Reports whether the button at a given index has been double-pressed and is still held, storing
 * the bool through UpdateStoreValue, by default on every update. The optional speed decides which
 * GetButtonDoublePressHold overload is called.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Rewired;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the double press and hold state of the button at the specified index. This will return TRUE after the double press is detected and for as long as the button is held thereafter.")]
    public class RewiredControllerGetButtonDoublePressHold : RewiredControllerGetBoolFsmStateAction {
        [Tooltip("Button index.")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        public FsmInt buttonIndex;
        [Tooltip("The speed at which the button must be pressed twice in seconds in order to be considered a double press. If 0 or less, the default speed will be used.")]
        public FsmFloat speed;

        protected override bool defaultValue_everyFrame { get { return true; } }

        public override void Reset() {
            base.Reset();
            this.buttonIndex = 0;
            // Speed resets to 0, so the overload without a speed argument is used by default.
            this.speed = 0.0f;
        }

        protected override void DoUpdate() {
            // A speed greater than zero is passed to the two-argument overload; for example, 0.3
            // goes through as 0.3. A speed of 0, any negative value or NaN falls to the
            // one-argument call, because the negated comparison is true for all of them.
            bool result = !(this.speed.Value > 0.0f) 
                ? this.Controller.GetButtonDoublePressHold(this.buttonIndex.Value)
                : this.Controller.GetButtonDoublePressHold(this.buttonIndex.Value, this.speed.Value);
            this.UpdateStoreValue(result);
        }
    }
}
