/*
 * Adds the id of each entry in ReInput.controllers.CustomControllers to the inherited workingList,
 * then calls UpdateStoreValue after the last id is added.
 */
using HutongGames.PlayMaker;

namespace Rewired.Integration.PlayMaker {
    [ActionCategory("Rewired")]
    [Tooltip("Gets a collection of Custom Controller ids.")]
    public class RewiredGetCustomControllerIds : GetIntArrayFsmStateAction {

        public RewiredGetCustomControllerIds() : base() { }

        protected override bool defaultValue_everyFrame { get { return false; } }

		protected override void DoUpdate() {
            var controllers = ReInput.controllers.CustomControllers;
            // A null CustomControllers collection gives a count of 0, so the list gets no ids but
            // UpdateStoreValue is still called.
            for(int i = 0, count = controllers != null ? controllers.Count : 0; i < count; i++) {
                workingList.Add(controllers[i].id);
            }
            UpdateStoreValue();
        }
    }
}
