/*
 * Stores the Joystick's unityId int through the base UpdateStoreValue. It has no index field and
 * adds no validation of its own to the base joystick action.
 */
using HutongGames.PlayMaker;
using Rewired;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets the unity joystick id of this joystick. This value is only used on platforms that use Unity input as the underlying input source. This value is a 1-based index corresponding to the joystick number in the Unity input manager. Generally, you should never need to use this, but it is exposed for advanced uses. Returns 0 if the platform does not use Unity input or if the joystick is not associated with a Unity joystick.")]
    public class RewiredJoystickGetUnityId : RewiredJoystickGetIntFsmStateAction {
        
        /// <summary>
        /// False, so everyFrame is off by default for this value.
        /// </summary>
        protected override bool defaultValue_everyFrame { get { return false; } }
        
        protected override void DoUpdate() {
            UpdateStoreValue(Joystick.unityId);
        }
    }
}
