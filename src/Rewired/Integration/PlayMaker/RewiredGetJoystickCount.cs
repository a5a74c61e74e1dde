/*
 * Passes ReInput.controllers.joystickCount, the number of connected joysticks, to the inherited
 * UpdateStoreValue on each update.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("The number of joysticks currently connected.")]
    public class RewiredGetJoystickCount : GetIntFsmStateAction {

        public RewiredGetJoystickCount() : base() { }

        /// <summary>
        /// Overrides the base default so that the every-frame option starts as false.
        /// </summary>
        protected override bool defaultValue_everyFrame { get { return false; } }

		protected override void DoUpdate() {
            UpdateStoreValue(ReInput.controllers.joystickCount);
        }
    }
}
