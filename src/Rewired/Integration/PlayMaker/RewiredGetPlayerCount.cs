/*
 * Passes ReInput.players.playerCount, which leaves out the system player, to the inherited
 * UpdateStoreValue on each update.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Count of Players excluding system player.")]
    public class RewiredGetPlayerCount : GetIntFsmStateAction {

        public RewiredGetPlayerCount() : base() { }

        /// <summary>
        /// Overrides the base default so that the every-frame option starts as false.
        /// </summary>
        protected override bool defaultValue_everyFrame { get { return false; } }

		protected override void DoUpdate() {
            UpdateStoreValue(ReInput.players.playerCount);
        }
    }
}
