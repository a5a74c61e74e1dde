/*
 * Builds the two FSMs of "Main Menu". They share state only through the global bools "Space Held"
 * and "R Held". "Rewired Actions" goes from Count to Watch and loops through Set Speed whenever
 * SET SPEED is sent. Watch writes the key states into the globals. "Project Actions" runs in a
 * line from Check Platform through Weigh, Wait For Keys and Open Site to Done, and it gets past
 * Wait For Keys only once Watch has set both globals. The drag objects and the starting variable
 * values are created here too.
 */
using System;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Rewired;
using Rewired.Integration.PlayMaker;
using UnityEngine;
using static Host.Scenes;
using static PlayMakerFSM;

namespace Host
{
    /// <summary>
    /// "Main Menu"'s FSMs ("Rewired Actions" first, so the keys it reads are seen by "Project Actions" in the same
    /// frame). "Project Actions" runs the project's own actions: it checks the platform, converts the
    /// weight in "Weight Oz", then waits until the global bools "Space Held" and "R Held" are both true, opens the
    /// site and then drags "Drag Ball" towards "Drag Target". "Rewired Actions" counts and lists players and controllers, then every frame reads the keyboard's Space
    /// and R keys (held, time pressed, last time unpressed, double press), the on-screen controls' left stick
    /// (calibrated, raw, time active, 2D) and player 0's double-press speed; the event "SET SPEED" sets that speed
    /// from "New Double Press Speed".
    /// </summary>
    public static class MenuFsms
    {
        public static void Build()
        {
            FsmVariables globals = FsmVariables.GlobalVariables;
            // These are the same two FsmBool objects in both FSMs. The Watch state writes them and
            // the project FSM's "Wait For Keys" test reads them.
            FsmBool spaceHeld = globals.Get<FsmBool>("Space Held"), rHeld = globals.Get<FsmBool>("R Held");

            PlayMakerFSM rewired = Obj("Rewired Actions").Add<PlayMakerFSM>(f => f.FsmName = "Rewired Actions");
            FsmVariables r = rewired.FsmVariables;
            // This is the value "Set Speed" applies. Nothing in this builder changes it later.
            r.Get<FsmFloat>("New Double Press Speed").Value = 1f;
            Keyboard keyboard = ReInput.controllers.Keyboard;
            // Space is read in two ways. The held check uses its element id, while the
            // time-pressed, last-unpressed and double-press actions use its button index, so both
            // are looked up once here.
            int space = keyboard.IdOf("Space"), spaceIndex = keyboard.GetButtonIndexById(space);
            // key only sets the keyboard as the controller type. touch also sets everyFrame, so
            // the stick readings repeat on each frame while Watch is active.
            Func<RewiredControllerFsmStateAction, RewiredControllerFsmStateAction> key = a => { a.controllerType = ControllerType.Keyboard; return a; };
            Func<RewiredControllerFsmStateAction, RewiredControllerFsmStateAction> touch = a => { a.controllerType = ControllerType.Custom; a.everyFrame = true; return a; };
            // Nothing in this builder sends SET SPEED. It has to come from outside, for example
            // through the call command, and "Set Speed" returns to Watch on FINISHED.
            rewired.AddState("Count",
                    Make<RewiredGetPlayerCount>(a => a.storeValue = r.GetFsmInt("Players")),
                    Make<RewiredGetAllPlayersCount>(a => a.storeValue = r.GetFsmInt("All Players")),
                    Make<RewiredGetPlayerIds>(a => a.storeValue = r.Get<FsmArray>("Player Ids")),
                    Make<RewiredGetAllPlayerIds>(a => a.storeValue = r.Get<FsmArray>("All Player Ids")),
                    Make<RewiredGetCustomControllerCount>(a => a.storeValue = r.GetFsmInt("Custom Controllers")),
                    Make<RewiredGetCustomControllerIds>(a => a.storeValue = r.Get<FsmArray>("Custom Controller Ids")),
                    Make<RewiredGetJoystickCount>(a => a.storeValue = r.GetFsmInt("Joysticks")),
                    Make<RewiredGetJoystickIds>(a => a.storeValue = r.Get<FsmArray>("Joystick Ids")))
                .AddState("Watch",
                    key(Make<RewiredControllerGetButtonById>(a => { a.elementIdentifierId = space; a.storeValue = spaceHeld; })),
                    key(Make<RewiredControllerGetButtonById>(a => { a.elementIdentifierId = keyboard.IdOf("R"); a.storeValue = rHeld; })),
                    key(Make<RewiredControllerGetButtonTimePressed>(a => { a.buttonIndex = spaceIndex; a.storeValue = r.Get<FsmFloat>("Space Time Pressed"); })),
                    key(Make<RewiredControllerGetButtonLastTimeUnpressed>(a => { a.buttonIndex = spaceIndex; a.storeValue = r.Get<FsmFloat>("Space Last Unpressed"); })),
                    key(Make<RewiredControllerGetButtonDoublePressHold>(a => { a.buttonIndex = spaceIndex; a.storeValue = r.Get<FsmBool>("Space Double Press"); })),
                    touch(Make<RewiredControllerGetAxis>(a => a.storeValue = r.Get<FsmFloat>("LeftX"))),
                    touch(Make<RewiredControllerGetAxisRaw>(a => a.storeValue = r.Get<FsmFloat>("LeftX Raw"))),
                    touch(Make<RewiredControllerGetAxisTimeActive>(a => a.storeValue = r.Get<FsmFloat>("LeftX Time Active"))),
                    touch(Make<RewiredControllerGetAxis2D>(a => a.storeValue = r.Get<FsmVector2>("Left Stick"))),
                    Make<RewiredPlayerInputBehaviorGetButtonDoublePressSpeed>(a => { a.storeValue = r.Get<FsmFloat>("Double Press Speed"); a.everyFrame = true; }))
                .AddState("Set Speed", Make<RewiredPlayerInputBehaviorSetButtonDoublePressSpeed>(a => a.value = r.Get<FsmFloat>("New Double Press Speed")))
                .AddTransition("Count", "FINISHED", "Watch")
                .AddTransition("Watch", "SET SPEED", "Set Speed")
                .AddTransition("Set Speed", "FINISHED", "Watch");

            GameObject dragBall = Obj("Drag Ball");
            dragBall.Add<Rigidbody>(b => b.useGravity = false);
            GameObject dragTarget = Obj("Drag Target");
            // The ball stays at the origin and the target sits at (10, 0, 0), so a drag towards
            // the target runs along the positive x axis.
            dragTarget.transform.position = new Vector3(10f, 0f, 0f);
            PlayMakerFSM project = Obj("Project Actions").Add<PlayMakerFSM>(f => f.FsmName = "Project Actions");
            FsmVariables p = project.FsmVariables;
            // 40 oz is 2 lb 8 oz (2.5 lb), or about 1.13 kg. These figures give the convertor's
            // outputs in the variables below something to check against.
            p.GetFsmInt("Weight Oz").Value = 40;
            // The check is given Application.platform, the platform the host itself runs on. Weigh
            // follows only when ON PLATFORM is sent.
            project.AddState("Check Platform", Make<CheckPlatform>(a => { a.platform = Application.platform; a.platformEvent = new FsmEvent("ON PLATFORM"); }))
                .AddState("Weigh", Make<fishWeightConvertor>(a =>
                {
                    // The inputs and outputs are all variables of the project FSM, so the show
                    // command prints the converted weights.
                    a.inputFishWeightInOz = p.GetFsmInt("Weight Oz");
                    a.Pounds = p.Get<FsmFloat>("Pounds");
                    a.weightInPounds = p.Get<FsmString>("Weight lb oz");
                    a.weightInKG = p.Get<FsmString>("Weight kg");
                    a.massInKG = p.Get<FsmFloat>("Mass kg");
                }), Make<SaveIcloudIntFromPlayerprefs>())
                .AddState("Wait For Keys", Make<BoolAllTrueTest>(a =>
                {
                    // everyFrame repeats the test on each frame until both globals are true. ALL
                    // HELD then moves the FSM to Open Site.
                    a.boolVariables = new[] { spaceHeld, rHeld };
                    a.sendPassEvent = new FsmEvent("ALL HELD");
                    a.storeResult = p.Get<FsmBool>("All Held");
                    a.everyFrame = true;
                }))
                .AddState("Open Site", Make<ApplicationOpenUrl>(a => a.url = "https://www.example.com/"),
                    Make<ShowUIMessageBox>(a => { a.title = "Welcome"; a.message = "Both keys held"; }))
                .AddState("Done", Make<DragUsingForce>(a =>
                {
                    // Done has no outgoing transition, so the FSM stays in this state once it gets
                    // here.
                    a.objectToBeDragged = dragBall;
                    a.objectToDragTowards = dragTarget;
                    a.pullSpeedFactor = 2f;
                }))
                .AddTransition("Check Platform", "ON PLATFORM", "Weigh")
                .AddTransition("Weigh", "FINISHED", "Wait For Keys")
                .AddTransition("Wait For Keys", "ALL HELD", "Open Site")
                .AddTransition("Open Site", "FINISHED", "Done");
        }
    }
}
