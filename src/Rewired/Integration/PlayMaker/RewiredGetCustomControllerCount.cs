/*
 * Hands ReInput.controllers.customControllerCount to the inherited UpdateStoreValue each time
 * DoUpdate runs.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("The number of custom controllers.")]
    public class RewiredGetCustomControllerCount : GetIntFsmStateAction {

        public RewiredGetCustomControllerCount() : base() { }

        /// <summary>
        /// Overrides the base default so that the every-frame option starts as false for this
        /// action.
        /// </summary>
        protected override bool defaultValue_everyFrame { get { return false; } }

		protected override void DoUpdate() {
            UpdateStoreValue(ReInput.controllers.customControllerCount);
        }
    }
}
