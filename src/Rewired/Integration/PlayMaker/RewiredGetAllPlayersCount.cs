/*
 * Passes ReInput.players.allPlayerCount, which includes the system player, to the inherited
 * UpdateStoreValue whenever the action updates.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Count of all players including system player.")]
    public class RewiredGetAllPlayersCount : GetIntFsmStateAction {

        public RewiredGetAllPlayersCount() : base() { }

        /// <summary>
        /// Overrides the base default so that the every-frame option starts as false.
        /// </summary>
        protected override bool defaultValue_everyFrame { get { return false; } }

		protected override void DoUpdate() {
            UpdateStoreValue(ReInput.players.allPlayerCount);
        }
    }
}
