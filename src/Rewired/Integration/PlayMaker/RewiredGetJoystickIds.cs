/*
 * Adds the id of each joystick in ReInput.controllers.Joysticks to the inherited workingList, and
 * calls UpdateStoreValue after the loop has finished.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets a collection of connected Joystick ids.")]
    public class RewiredGetJoystickIds : GetIntArrayFsmStateAction {

        public RewiredGetJoystickIds() : base() { }

        protected override bool defaultValue_everyFrame { get { return false; } }

		protected override void DoUpdate() {
            var joysticks = ReInput.controllers.Joysticks;
            // If Joysticks is null, count falls back to 0, so no ids are added but
            // UpdateStoreValue still runs.
            for(int i = 0, count = joysticks != null ? joysticks.Count : 0; i < count; i++) {
                workingList.Add(joysticks[i].id);
            }
            UpdateStoreValue();
        }
    }
}
