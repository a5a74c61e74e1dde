/*
 * Detects a double press of the button at a given index and stores the bool through
 * UpdateStoreValue, by default on every update. The optional speed decides which of two
 * GetButtonDoublePressDown overloads is called.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Rewired;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the double press down state of the button at the specified index. This will return TRUE only on the first frame the double press is detected.")]
    public class RewiredControllerGetButtonDoublePressDown : RewiredControllerGetBoolFsmStateAction {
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
            // Speed starts at 0, so a freshly reset action uses the one-argument overload until a
            // positive speed is set.
            this.speed = 0.0f;
        }

        protected override void DoUpdate() {
            // Only a speed strictly above zero is passed on. With speed 0.25, the two-argument
            // overload receives 0.25. With 0, -1 or NaN, the one-argument overload is used
            // instead; every comparison with NaN is false, so the negation is true.
            bool result = !(this.speed.Value > 0.0f)
                ? this.Controller.GetButtonDoublePressDown(this.buttonIndex.Value)
                : this.Controller.GetButtonDoublePressDown(this.buttonIndex.Value, this.speed.Value);
            this.UpdateStoreValue(result);
        }
    }
}
