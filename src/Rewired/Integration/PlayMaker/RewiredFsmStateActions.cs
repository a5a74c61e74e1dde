using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

namespace Rewired.Integration.PlayMaker {
    /// <summary>
    /// The common base of the Rewired actions: on entering the state the action checks its fields (ValidateVars) and
    /// runs DoUpdate once, then finishes unless everyFrame is set, in which case it runs again on every update. A
    /// check that fails logs its error and finishes the action, so nothing is read or written.
    /// </summary>
    public abstract class RewiredFsmStateAction : FsmStateAction {
        [Tooltip("Repeat every frame.")]
        public bool everyFrame;

        /// <summary>Whether a newly added action repeats every frame.</summary>
        protected virtual bool defaultValue_everyFrame { get { return false; } }

        public override void Reset() {
            everyFrame = defaultValue_everyFrame;
        }

        public override void OnEnter() {
            Run();
            if (!everyFrame) Finish();
        }

        public override void OnUpdate() {
            Run();
        }

        void Run() {
            if (ValidateVars()) DoUpdate();
            else Finish();
        }

        protected virtual bool ValidateVars() {
            return true;
        }

        protected abstract void DoUpdate();
    }

    /// <summary>Stores an int result.</summary>
    public abstract class GetIntFsmStateAction : RewiredFsmStateAction {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("Store the result in an int variable.")]
        public FsmInt storeValue;

        public override void Reset() {
            base.Reset();
            storeValue = 0;
        }

        protected void UpdateStoreValue(int value) {
            storeValue.Value = value;
        }
    }

    /// <summary>
    /// Stores a list of ints: DoUpdate appends to workingList, and UpdateStoreValue hands the whole list to the array
    /// variable and empties it for the next run.
    /// </summary>
    public abstract class GetIntArrayFsmStateAction : RewiredFsmStateAction {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("Store the result in an int array variable.")]
        public FsmArray storeValue;

        protected readonly List<int> workingList = new List<int>();

        public override void Reset() {
            base.Reset();
            storeValue = new FsmArray();
        }

        protected void UpdateStoreValue() {
            storeValue.Values = workingList.Cast<object>().ToArray();
            workingList.Clear();
        }
    }

    /// <summary>A controller's values, the controller chosen by type and id (ids count from 0 within each type).</summary>
    public abstract class RewiredControllerFsmStateAction : RewiredFsmStateAction {
        [Tooltip("The type of the controller.")]
        public ControllerType controllerType;

        [RequiredField]
        [Tooltip("The id of the controller.")]
        public FsmInt controllerId;

        protected Controller Controller {
            get { return ReInput.controllers.GetController(controllerType, controllerId.Value); }
        }

        public override void Reset() {
            base.Reset();
            controllerType = ControllerType.Joystick;
            controllerId = 0;
        }

        protected override bool ValidateVars() {
            if (Controller == null) {
                LogError("No " + controllerType + " controller with id " + controllerId.Value + ".");
                return false;
            }
            return true;
        }
    }

    public abstract class RewiredControllerGetFloatFsmStateAction : RewiredControllerFsmStateAction {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("Store the result in a float variable.")]
        public FsmFloat storeValue;

        public override void Reset() {
            base.Reset();
            storeValue = 0.0f;
        }

        protected void UpdateStoreValue(float value) {
            storeValue.Value = value;
        }
    }

    public abstract class RewiredControllerGetBoolFsmStateAction : RewiredControllerFsmStateAction {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("Store the result in a bool variable.")]
        public FsmBool storeValue;

        public override void Reset() {
            base.Reset();
            storeValue = false;
        }

        protected void UpdateStoreValue(bool value) {
            storeValue.Value = value;
        }
    }

    public abstract class RewiredControllerGetIntFsmStateAction : RewiredControllerFsmStateAction {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("Store the result in an int variable.")]
        public FsmInt storeValue;

        public override void Reset() {
            base.Reset();
            storeValue = 0;
        }

        protected void UpdateStoreValue(int value) {
            storeValue.Value = value;
        }
    }

    public abstract class RewiredControllerGetVector2FsmStateAction : RewiredControllerFsmStateAction {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("Store the result in a Vector2 variable.")]
        public FsmVector2 storeValue;

        public override void Reset() {
            base.Reset();
            storeValue = Vector2.zero;
        }

        protected void UpdateStoreValue(Vector2 value) {
            storeValue.Value = value;
        }
    }

    /// <summary>An int of a joystick: the controller type is Joystick and controllerId is the joystick's id.</summary>
    public abstract class RewiredJoystickGetIntFsmStateAction : RewiredControllerGetIntFsmStateAction {
        protected Joystick Joystick {
            get { return Controller as Joystick; }
        }

        public override void Reset() {
            base.Reset();
            controllerType = ControllerType.Joystick;
        }

        protected override bool ValidateVars() {
            if (!base.ValidateVars()) return false;
            if (Joystick == null) {
                LogError("Controller is not a Joystick.");
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// The input behaviour of the Player with playerId. An unknown player has none (Behavior is null); the subclasses
    /// then do nothing.
    /// </summary>
    public abstract class RewiredPlayerInputBehaviorFsmStateAction : RewiredFsmStateAction {
        [RequiredField]
        [Tooltip("The Rewired Player Id.")]
        public FsmInt playerId;

        protected InputBehavior Behavior {
            get {
                Player player = ReInput.players.GetPlayer(playerId.Value);
                return player != null ? player.inputBehavior : null;
            }
        }

        public override void Reset() {
            base.Reset();
            playerId = 0;
        }
    }
}
