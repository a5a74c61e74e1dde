/*
 * Adds the id of each player in ReInput.players.AllPlayers, including the System Player, to the
 * inherited workingList, and calls UpdateStoreValue once the loop has finished.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets a collection of Player ids including the System Player.")]
    public class RewiredGetAllPlayerIds : GetIntArrayFsmStateAction {

        public RewiredGetAllPlayerIds() : base() { }

        protected override bool defaultValue_everyFrame { get { return false; } }

		protected override void DoUpdate() {
            var players = ReInput.players.AllPlayers;
            // If AllPlayers is null, count is 0, so no ids are added but UpdateStoreValue still
            // runs.
            for(int i = 0, count = players != null ? players.Count : 0; i < count; i++) {
                workingList.Add(players[i].id);
            }
            UpdateStoreValue();
        }
    }
}
