/*
 * Runs PlayMaker FSMs that use the project's own actions and the Rewired integration actions, and
 * checks the variables they store as keyboard keys, custom-controller axes and players change.
 * Scene FSMs are read after loading the menu. Other tests build a throwaway FSM with the static
 * Run, whose "Run" state holds the actions under test and moves to "Done" on FINISHED. Unity log
 * messages are captured into log for each test instance, so asserts can check which errors or URL
 * calls were logged and how many times.
 */
using System;
using System.Collections.Generic;
using Host;
using HutongGames.PlayMaker;
using Rewired;
using Rewired.Integration.PlayMaker;
using UnityEngine;
using Xunit;
using static PlayMakerFSM;

namespace Game.Tests
{
    /// <summary>The project's PlayMaker actions and the Rewired actions in FSMs.</summary>
    public class PlayMakerRewiredTests : GameTest, IDisposable
    {
        /// <summary>
        /// Collects each log message as "Type: text"; xUnit makes a new instance for each test, so
        /// the list starts empty every time.
        /// </summary>
        readonly List<string> log = new List<string>();

        /// <summary>
        /// Subscribed for the test's lifetime and removed in Dispose, so later tests do not write
        /// into this list.
        /// </summary>
        public PlayMakerRewiredTests() { Application.logMessageReceived += Log; }
        public void Dispose() { Application.logMessageReceived -= Log; }
        void Log(string text, string stack, LogType type) => log.Add(type + ": " + text);

        /// <summary>
        /// Sets a keyboard key's state and then runs frames so FSM actions see the change; frames
        /// defaults to one.
        /// </summary>
        static void Key(string key, bool down, int frames = 1)
        {
            ReInput.controllers.Keyboard.SetKey(key, down);
            Engine.RunFrames(frames);
        }

        /// <summary>
        /// Shorthand for reading a named FSM variable of the given type.
        /// </summary>
        static T Var<T>(PlayMakerFSM fsm, string name) where T : NamedVariable, new() => fsm.FsmVariables.Get<T>(name);

        /// <summary>An FSM running the actions in "Run", then "Done" when they have all finished.</summary>
        static PlayMakerFSM Run(params FsmStateAction[] actions)
        {
            // Each call makes a new GameObject, so every FSM built here is separate.
            PlayMakerFSM fsm = new GameObject("Test FSM").AddComponent<PlayMakerFSM>();
            // FINISHED comes once every action in "Run" has finished, so an action that runs every
            // frame keeps the FSM in "Run".
            fsm.AddState("Run", actions).AddState("Done").AddTransition("Run", "FINISHED", "Done");
            // One frame starts the FSM and runs its actions before the caller asserts.
            Engine.RunFrames(1);
            return fsm;
        }

        [Fact]
        public void ProjectActionsConvertTheWeightThenOpenTheSiteWhenBothKeysAreHeld()
        {
            Load(Scenes.Menu);
            PlayMakerFSM fsm = Find<PlayMakerFSM>("Project Actions");
            Assert.Equal("Wait For Keys", fsm.ActiveStateName);
            // 2.5 pounds is shown as 2lb 8oz (0.5 × 16 = 8 oz) and as 1.1kg, since 2.5 × 0.4536 ≈
            // 1.13 kg.
            Assert.Equal(2.5f, Var<FsmFloat>(fsm, "Pounds").Value);
            Assert.Equal("2lb 8oz", Var<FsmString>(fsm, "Weight lb oz").Value);
            Assert.Equal("1.1kg", Var<FsmString>(fsm, "Weight kg").Value);
            Assert.Equal(1.1f, Var<FsmFloat>(fsm, "Mass kg").Value, 4);

            // SPACE alone is not enough; the state keeps waiting until R is also held.
            Commands.Run("press SPACE");
            Assert.Equal("Wait For Keys", fsm.ActiveStateName);
            Assert.False(Var<FsmBool>(fsm, "All Held").Value);
            Commands.Run("press R");
            Assert.Equal("Done", fsm.ActiveStateName);
            Assert.True(Var<FsmBool>(fsm, "All Held").Value);
            // Reaching "Done" records the URL open as a log message, which the captured log shows.
            Assert.Contains("Log: OpenURL: https://www.example.com/", log);
            Engine.RunSeconds(1f);
            Assert.InRange(Engine.FindInScene("Drag Ball").transform.position.x, 0.5f, 1.5f);
        }

        [Fact]
        public void RewiredActionsCountPlayersAndControllersAndReadButtonsAxesAndBehaviour()
        {
            Load(Scenes.Menu);
            PlayMakerFSM fsm = Find<PlayMakerFSM>("Rewired Actions");
            // "Players" counts one, while "All Players" also counts the second id listed below.
            Assert.Equal(1, Var<FsmInt>(fsm, "Players").Value);
            Assert.Equal(2, Var<FsmInt>(fsm, "All Players").Value);
            Assert.Equal("[0]", Var<FsmArray>(fsm, "Player Ids").ToString());
            Assert.Equal("[0,9999999]", Var<FsmArray>(fsm, "All Player Ids").ToString());
            // One custom controller with id 0 and no joysticks.
            Assert.Equal("1 [0] 0 []", Var<FsmInt>(fsm, "Custom Controllers") + " " + Var<FsmArray>(fsm, "Custom Controller Ids")
                + " " + Var<FsmInt>(fsm, "Joysticks") + " " + Var<FsmArray>(fsm, "Joystick Ids"));

            // Held for half a second: the time pressed grows; a press 0.5 s after the last one is no double press.
            Key("Space", true);
            // Space is held for half a second, so the time-pressed variable reads about 0.5.
            Engine.RunSeconds(0.5f);
            Assert.True(FsmVariables.GlobalVariables.Get<FsmBool>("Space Held").Value);
            Assert.Equal(0.5f, Var<FsmFloat>(fsm, "Space Time Pressed").Value, 1);
            Key("Space", false);
            // The release time is kept so it can be matched against "Space Last Unpressed" after
            // the next press.
            float released = Time.unscaledTime;
            Key("Space", true);
            // The gap exceeds the default 0.3 s double-press speed, so this press counts as
            // single.
            Assert.False(Var<FsmBool>(fsm, "Space Double Press").Value);
            Assert.Equal(released, Var<FsmFloat>(fsm, "Space Last Unpressed").Value);
            Key("Space", false);
            // An immediate release and press falls within 0.3 s and counts as a double press.
            Key("Space", true);
            Assert.True(Var<FsmBool>(fsm, "Space Double Press").Value);

            // The behaviour's double-press speed is read, then set from the FSM, and double presses follow it.
            Assert.Equal(0.3f, Var<FsmFloat>(fsm, "Double Press Speed").Value);
            // The SET SPEED event runs the setter, which writes 1 s into player 0's input
            // behaviour.
            fsm.SendEvent("SET SPEED");
            Engine.RunFrames(1);
            Assert.Equal(1f, Var<FsmFloat>(fsm, "Double Press Speed").Value);
            Assert.Equal(1f, ReInput.players.GetPlayer(0).inputBehavior.buttonDoublePressSpeed);
            // A 30-frame gap is checked against the new 1 s window and still counts as a double
            // press.
            Key("Space", false, 30);
            Key("Space", true);
            Assert.True(Var<FsmBool>(fsm, "Space Double Press").Value);

            // The on-screen stick: inside the dead zone only the raw value moves.
            CustomController touch = ReInput.controllers.GetCustomController(0);
            // 0.05 is inside the dead zone, so the processed LeftX stays 0 while the raw value
            // follows the stick.
            touch.SetAxisValue("LeftX", 0.05f);
            Engine.RunFrames(1);
            Assert.Equal("0 0.05", Var<FsmFloat>(fsm, "LeftX") + " " + Var<FsmFloat>(fsm, "LeftX Raw"));
            touch.SetAxisValue("LeftX", 0.5f);
            touch.SetAxisValue("LeftY", -1f);
            // Both axes are held for half a second: LeftX passes through unchanged, its active
            // time reaches about 0.5, and the stick vector combines X and Y.
            Engine.RunSeconds(0.5f);
            Assert.Equal(0.5f, Var<FsmFloat>(fsm, "LeftX").Value);
            Assert.Equal(0.5f, Var<FsmFloat>(fsm, "LeftX Time Active").Value, 1);
            Assert.Equal(new Vector2(0.5f, -1f), Var<FsmVector2>(fsm, "Left Stick").Value);
        }

        [Fact]
        public void ActionsRefuseMissingOrIncompatibleControllersOnceAndFinish()
        {
            // Each variable starts with a known value, so any write by a failing action would show
            // in the assert below.
            FsmFloat axis = -1f;
            FsmBool button = true;
            FsmInt unityId = -1;
            // Each action targets something missing or incompatible: a keyboard for the axis
            // action, custom id 5, a joystick when none exists, and player 7.
            PlayMakerFSM fsm = Run(
                Make<RewiredControllerGetAxis>(a => { a.controllerType = ControllerType.Keyboard; a.storeValue = axis; }),
                Make<RewiredControllerGetButtonById>(a => { a.controllerType = ControllerType.Custom; a.controllerId = 5; a.storeValue = button; }),
                Make<RewiredJoystickGetUnityId>(a => a.storeValue = unityId),
                Make<RewiredPlayerInputBehaviorSetButtonDoublePressSpeed>(a => { a.playerId = 7; a.value = 2f; }));
            // Three frames, so an error logged on every frame would appear more than once.
            Engine.RunFrames(3);

            Assert.Equal("Done", fsm.ActiveStateName);
            // Exactly three errors, one for each; the player-7 setter logs nothing here.
            Assert.Equal(new[]
            {
                "Error: FSM : Run : RewiredControllerGetAxis : Controller is an incompatible type.",
                "Error: FSM : Run : RewiredControllerGetButtonById : No Custom controller with id 5.",
                "Error: FSM : Run : RewiredJoystickGetUnityId : No Joystick controller with id 0.",
            }, log);
            // Failed actions leave their stored values unchanged.
            Assert.Equal("-1 True -1", axis + " " + button + " " + unityId);
            // Player 0 keeps the default 0.3 s, because the setter aimed at player 7 does not
            // touch it.
            Assert.Equal(0.3f, ReInput.players.GetPlayer(0).inputBehavior.buttonDoublePressSpeed);

            // With a joystick added, a fresh FSM reads its Unity id, which is the 2 passed to the
            // constructor.
            ReInput.controllers.Add(new Joystick("Pad", 2, new string[0], new string[0]));
            Run(Make<RewiredJoystickGetUnityId>(a => a.storeValue = unityId));
            Assert.Equal(2, unityId.Value);
        }

        [Fact]
        public void OnceActionsKeepTheirFirstValueAndEveryFrameActionsFollowWithoutPilingUp()
        {
            // A once-only count and an every-frame id array, so actions that run once can be
            // compared with those that repeat.
            FsmInt count = 0;
            FsmArray ids = new FsmArray();
            FsmBool down = false, hold = false;
            // The Space element id is looked up once so the ById actions can target it.
            int space = ReInput.controllers.Keyboard.IdOf("Space");
            PlayMakerFSM fsm = Run(
                Make<RewiredGetPlayerCount>(a => a.storeValue = count),
                Make<RewiredGetPlayerIds>(a => { a.storeValue = ids; a.everyFrame = true; }),
                Make<RewiredControllerGetButtonDoublePressDownById>(a => { a.controllerType = ControllerType.Keyboard; a.elementIdentifierId = space; a.speed = 0.1f; a.storeValue = down; }),
                Make<RewiredControllerGetButtonDoublePressHoldById>(a => { a.controllerType = ControllerType.Keyboard; a.elementIdentifierId = space; a.speed = -1f; a.storeValue = hold; }));
            // The player is added after the FSM started, so only every-frame actions can see it.
            ReInput.players.AddPlayer("Player1");
            Engine.RunFrames(3);
            // The count ran once before the new player was added and keeps 1, while the
            // every-frame ids show both players.
            Assert.Equal(1, count.Value);
            Assert.Equal("[0,1]", ids.ToString());
            // Every-frame actions never finish, so FINISHED is not sent and the state stays in
            // "Run".
            Assert.Equal("Run", fsm.ActiveStateName);

            // Presses 0.15 s apart: a double press for the default speed (0.3 s), not for the given 0.1 s.
            Key("Space", true);
            // One frame down, eight frames up, then down again: this is the gap the comment above
            // puts at 0.15 s.
            Key("Space", false, 8);
            Key("Space", true);
            // The down check with speed 0.1 misses the gap, while the hold check, given -1, uses
            // the default and sees a double press.
            Assert.False(down.Value);
            Assert.True(hold.Value);
            Key("Space", false);
            // An immediate second press falls within 0.1 s, so the down check fires.
            Key("Space", true);
            Assert.True(down.Value);
            Engine.RunFrames(1);
            // Down is true only on the frame of the press, while hold stays true as long as the
            // button is held.
            Assert.False(down.Value);
            Assert.True(hold.Value);
        }
    }
}
