/*
 * Adds the id of each player in ReInput.players.Players, which leaves out the System Player, to
 * the inherited workingList, then calls UpdateStoreValue.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets a collection of Player ids. Does not include the System Player.")]
    public class RewiredGetPlayerIds : GetIntArrayFsmStateAction {

        public RewiredGetPlayerIds() : base() { }

        protected override bool defaultValue_everyFrame { get { return false; } }

		protected override void DoUpdate() {
            var players = ReInput.players.Players;
            // A null Players collection gives a count of 0, so no ids are added but
            // UpdateStoreValue still runs.
            for(int i = 0, count = players != null ? players.Count : 0; i < count; i++) {
                workingList.Add(players[i].id);
            }
            UpdateStoreValue();
        }
    }
}
