/*
 * Tests the venue's tackle by driving the loaded scene with scripted input, direct calls and
 * messages, then asserting on the scene. The flow covered is choosing gear and a peg, baiting each
 * rod, casting, reeling, line strain, and the on-screen and mapped controls. Each fact starts with
 * Load(Scenes.Venue). It then mixes Run command strings (click, press, release, wait, call,
 * select, stick, answer), Engine time steps and MessageDispatcher messages, and checks state after
 * each phase. Most facts place gear by calling spawnGear.setUpGear on "Peg No. 1" and waiting
 * about 3.5 s, and only then select, cast or reel a rod.
 */
using System.Collections.Generic;
using System.Linq;
using com.ootii.Messages;
using Host;
using Rewired;
using SIS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The venue's tackle: gear on a peg, the tackle set-up, casting, rod and reel, the on-screen controls.</summary>
    public class VenueTackleJobTests : GameTest
    {
        /// <summary>
        /// Looks an object up by its scene name through Engine.FindInScene; the asserts below use
        /// it both for shown and for hidden objects.
        /// </summary>
        static GameObject Go(string name) => Engine.FindInScene(name);

        [Fact]
        public void ChosenGearIsSetOnThePegAndPackedAwayOnLeaving()
        {
            // Purchases and preferences go in before Load so the scene reads them as it starts:
            // Titan and Rod2 become choosable, and alarm colour 5 and sounds off are checked later
            // on Rod1's flare tint and mute.
            DBManager.SetToPurchased("Rod2");
            DBManager.SetToPurchased("Titan");
            PlayerPrefs.SetInt("Alarm 1 Colour", 5);
            PlayerPrefs.SetInt("Alarm Sounds", 0);
            Load(Scenes.Venue);
            // Only Rod2 is bought here, so no toggle for a third rod is expected.
            Assert.False(Go("Rod3 Toggle").activeSelf);
            // AI anglers took the pegs they untagged; the player stands on a peg.
            Assert.Equal(Object.FindObjectsOfType<pegDetails>().Count(p => p.CompareTag("Untagged")), Object.FindObjectsOfType<Transform>().Count(t => t.name == "AI Bivvy(Clone)"));
            // The player is expected to stand one unit above some peg's position.
            Assert.Contains(Go("Player").transform.position - Vector3.up, Object.FindObjectsOfType<pegDetails>().Select(p => p.transform.position));

            // By a taken peg no panel shows; by a free one the panel names it and SetUp sets the gear up there.
            Go("Peg No. 1").tag = "Untagged";
            Go("Peg No. 3").tag = "Peg";
            // The short wait gives the scene a moment to react to the player's new position before
            // the panel is checked.
            Run("call Player Transform.position -4,5,-5", "wait 0.1");
            Assert.False(Go("Peg Panel").activeSelf);
            Run("call Player Transform.position 4,5,-5", "wait 0.1");
            Assert.Equal("3 - Peg 3", Find<Text>("Peg Label").text);
            // Picks the Titan, confirms the equipment, sets up on the named peg, then Escape must
            // close the panel.
            Run("click \"Titan Toggle\"", "click \"Equipment OK\"", "click \"SetUp Button\"", "press Escape");
            Assert.False(Go("Peg Panel").activeSelf);

            Transform peg = Go("Peg No. 3").transform;
            // The bivvy sits three units behind the peg in the peg's own space, so the check holds
            // whatever way the peg is turned.
            Assert.Equal(peg.TransformPoint(new Vector3(0f, 0f, -3f)), Go("Bivvy(Clone)").transform.position);
            Assert.True(Go("Titan").activeInHierarchy);
            Assert.True(Go("Mat").activeInHierarchy);
            Assert.True(Go("Rod2 Button").activeInHierarchy);
            Assert.False(Go("Rod3 Button").activeInHierarchy);
            Assert.False(Go("Rod3 Set(Clone)").activeSelf);
            // Alarm colour 5 from the preferences is expected to give this tint on the rod set's
            // flare.
            Assert.Equal(new Color(0.5f, 0f, 1f), Go("Rod1 Set(Clone)").GetComponentInChildren<ProFlare>().GlobalTintColor);
            Assert.True(Go("Rod1 Set(Clone)").GetComponent<AudioSource>().mute);
            LineRenderer line = Go("Rod1 Set(Clone)").GetComponent<LineRenderer>();
            // Rod1's line runs from the rod tip (point 0) to the bobbin (point 1).
            Assert.Equal(Go("Bobbin 1").transform.position, line.GetPosition(1));
            // The rod stands with its set on the peg's rod pod.
            Assert.InRange(Vector3.Distance(Go("Rod1 Tip").transform.position, Go("Rod1 Set(Clone)").transform.position), 0f, 2f);
            Assert.Equal(Go("Rod1 Tip").transform.position, line.GetPosition(0));
            // Exactly three weed clumps are expected, each at y -3.
            Assert.Equal(new[] { -3f, -3f, -3f }, Object.FindObjectsOfType<Transform>().Where(t => t.name == "Weed Clump(Clone)").Select(t => t.position.y));
            Assert.Contains("Current Peg: 3 - Peg 3", Find<Text>("Session Text").text);

            // Leaving asks for confirmation; after "Yes" the use buttons and rod set go and the
            // equipment panel returns.
            Run("click \"Leave Peg Button\"", "answer Yes");
            Assert.False(Go("Use Buttons").activeSelf);
            Assert.False(Go("Rod1 Set(Clone)").activeSelf);
            Assert.True(Go("Equipment Panel").activeSelf);
        }

        [Fact]
        public void BaitAndRigGoToEachShownRodBeforeTheSetupCloses()
        {
            DBManager.SetToPurchased("Rod2");
            DBManager.SetToPurchased("FloatRod");
            Load(Scenes.Venue);
            // Calls setUpGear directly on peg 1 instead of clicking through the peg panel, then
            // sets a float depth of 2 and a bait and sends them to rod 1 only.
            Run("click \"Float Rod Toggle\"", "click \"Equipment OK\"", "call Gear spawnGear.setUpGear \"Peg No. 1\"", "wait 0.3",
                "call \"Float Depth Slider\" Slider.value 2", "select \"Float Baits\" 1", "click \"Send Float\"", "click \"Exit Setup\"");
            // A depth of 2 shown as 6.6 ft matches 2 converted from metres to feet (6.56) rounded
            // to one place.
            Assert.Equal("Float Depth: 6.6 ft", Find<Text>("Float Depth Text").text);
            // Exiting while Rod2 has had nothing sent must leave the setup open; the tab colours
            // show which rods have been sent (green) and which have not (red).
            Assert.True(Go("Tackle Setup").activeSelf);
            Assert.Equal(Color.green, Find<Image>("Rod1 Tab").color);
            Assert.Equal(Color.red, Find<Image>("Rod2 Tab").color);

            // Once the second shown rod is sent, the same exit closes the setup.
            Run("click \"Rod2 Tab\"", "select \"Rod2 Baits\" 2", "select \"Rod2 Rigs\" 1", "click \"Send Rod2\"", "click \"Exit Setup\"");
            Assert.False(Go("Tackle Setup").activeSelf);
            Assert.Equal(2f, Find<DordevexFloatDepth>("Float Depth").FloatDepth);
            DordevexSessionDetails session = Find<DordevexSessionDetails>("Session Details");
            // Each rod's bait text is stored as "rig / bait".
            Assert.Equal("Float / Sweetcorn", session.rod1Bait);
            Assert.Equal("Zig Rig / Tiger Nut", session.rod2Bait);
            Assert.Equal("Zig Rig", Find<baitData>("rod2Bait").RigType);
        }

        [Fact]
        public void CastBombFliesSplashesSinksAndLandsAtItsDistance()
        {
            Load(Scenes.Venue);
            string landed = null;
            // The listener records the message type, so a null here later means the bomb never
            // reported the lakebed.
            MessageDispatcher.AddListener("OnLakebed_Rod1", m => landed = m.Type);
            Run("call Gear spawnGear.setUpGear \"Peg No. 1\"");
            // 3.5 s lets the gear spawn before the rig is read; before any cast the bomb hangs 0.3
            // from the rod.
            Engine.RunSeconds(3.5f);
            GameObject tip = Go("Rod1 Tip"), bomb = Go("Rod1 Bomb(Clone)");
            endRig rig = bomb.GetComponent<endRig>();
            Assert.Equal(0.3f, rig.distanceFromRod, 3);

            // Alpha1 selects rod 1, and holding Space for 0.5 s charges the cast; the distance
            // label is checked while the bomb is still in flight.
            Run("press Alpha1", "release Alpha1", "press Space", "wait 0.5", "release Space", "wait 1");
            Assert.Equal(Go("MainPanel").transform, Go("Distance Label(Clone)").transform.parent);
            Engine.RunSeconds(1.5f);
            // The splash is placed at y 0, the water's surface here.
            Assert.Equal(0f, Go("Splash(Clone)").transform.position.y);
            Engine.RunSeconds(6f);
            Assert.Equal("OnLakebed_Rod1", landed);
            // The bomb is expected to settle at y -2.95, near the lakebed level that the weed
            // clumps sit on.
            Assert.Equal(-2.95f, bomb.transform.position.y, 2);
            Assert.Null(Go("Distance Label(Clone)"));
            // A 0.5 s charge gives a power of about 50 to 70, so a cast of roughly 15 to 21 is
            // expected; the 12 to 30 range leaves room around that.
            Assert.InRange(rig.distanceFromRod, 12f, 30f);
            Assert.Equal(45f, Go("Swinger Arm").transform.localEulerAngles.x, 1);

            // ClipLine stores the current rig distance and pulls the rod's own line back to the
            // tip.
            Run("call Rod1 lineClip.ClipLine");
            Assert.Equal(rig.distanceFromRod, Find<lineClip>("Rod1").lineClipDistance);
            Assert.Equal(tip.transform.position, Find<LineRenderer>("Rod1").GetPosition(1));
            LineRenderer fishingLine = Find<LineRenderer>("Fishing Line");
            // The fishing line ends at the hookbait.
            Assert.Equal(Go("Rod1 Hookbait(Clone)").transform.position, fishingLine.GetPosition(fishingLine.positionCount - 1));
            Vector3 mid = fishingLine.GetPosition(fishingLine.positionCount / 2);
            // The midpoint sags between the lakebed and the tip, and it lies between the tip and
            // the bait along z.
            Assert.InRange(mid.y, -3f, tip.transform.position.y);
            Assert.InRange(mid.z, tip.transform.position.z, fishingLine.GetPosition(fishingLine.positionCount - 1).z);

            // Reeling in takes line back and draws the bomb in.
            reelPhysics reel = Find<reelPhysics>("Rod1");
            float before = reel.lineOut;
            Run("press R", "wait 2", "release R");
            // Two seconds of reeling takes back about 2 units of line, within ±0.1.
            Assert.InRange(reel.lineOut, before - 2.1f, before - 1.9f);
            // Line out and the bomb's distance agree to the nearest whole unit, so reeling also
            // moves the rig.
            Assert.Equal(reel.lineOut, rig.distanceFromRod, 0);
        }

        [Fact]
        public void EachCastReportsWhereItLandsAndSplashesAndLineMeetTheWaterAtItsLevel()
        {
            Load(Scenes.Venue);
            List<string> heard = new List<string>();
            foreach (string m in new[] { "CastLanded_Rod1", "OnLakebed_Rod1" }) MessageDispatcher.AddListener(m, x => heard.Add(x.Type));
            Run("call Gear spawnGear.setUpGear \"Peg No. 1\"", "wait 3.5", "press Alpha1", "release Alpha1");
            // A cast without power leaves the rig hanging at the tip; the next two reach the lakebed.
            Run("press Space", "release Space", "wait 3");
            Assert.Equal(new[] { "CastLanded_Rod1" }, heard);
            // Two charged casts, each followed by an 8 s wait, each report the lakebed once.
            Run("press Space", "wait 0.5", "release Space", "wait 8", "press Space", "wait 0.5", "release Space", "wait 8");
            Assert.Equal(new[] { "CastLanded_Rod1", "OnLakebed_Rod1", "OnLakebed_Rod1" }, heard);
            GameObject bomb = Find<SpawnTackle>("Rod1").spawnedBomb;
            // SpawnTackle_Rod1 must replace the bomb with a new instance.
            MessageDispatcher.SendMessage("SpawnTackle_Rod1");
            Assert.NotSame(bomb, Find<SpawnTackle>("Rod1").spawnedBomb);

            // With the water at y 3, a projectile sunk to 2.5 splashes once.
            GameObject sinker = new GameObject("Sinker");
            // The body is made kinematic so the object stays at 2.5 under the surface instead of
            // falling.
            sinker.AddComponent<Rigidbody>().isKinematic = true;
            DordevexProjectileSplash splash = sinker.AddComponent<DordevexProjectileSplash>();
            // Reuses the hookbait's splash object so the new splash is counted under the same
            // "Splash(Clone)" name.
            splash.splash = Go("Rod1 Hookbait(Clone)").GetComponent<DordevexProjectileSplash>().splash;
            splash.surfaceLevel = 3f;
            sinker.transform.position = new Vector3(0f, 2.5f, 20f);
            // Splashes already in the scene are counted first, so the assert checks that exactly
            // one more appears.
            int splashes = Object.FindObjectsOfType<Transform>().Count(t => t.name == "Splash(Clone)");
            Engine.RunFrames(5);
            Assert.Equal(splashes + 1, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Splash(Clone)"));

            // With the water at y 1, the line from y 3 to a bait at y 0.5 meets it 80% of the way along.
            FishingLineRenderer line = new GameObject("Line").AddComponent<FishingLineRenderer>();
            line.WaterYPosition = 1f;
            line.StartPoint = new Vector3(0f, 3f, 0f);
            line.EndPoint = new Vector3(0f, 0.5f, 4f);
            Engine.RunFrames(1);
            LineRenderer drawn = line.GetComponent<LineRenderer>();
            // (3 − 1) / (3 − 0.5) = 0.8 of the z run of 4 gives 3.2, which is expected at the
            // second-to-last point.
            Assert.Equal(3.2f, drawn.GetPosition(drawn.positionCount - 2).z, 2);
        }

        [Fact]
        public void ClutchLetsLineOutAndOverStrainBreaksTheLine()
        {
            Load(Scenes.Venue);
            DordevexSimpleRodReel reel = Find<DordevexSimpleRodReel>("Rod1");
            Assert.Same(Go("Rod1 Tip"), reel.RodTipGameObject);
            // Gives the reel a 30 weight and the Fish object as its hook, and starts rod use
            // before holding the rod.
            Run("call Gear spawnGear.setUpGear \"Peg No. 1\"", "call Rod1 DordevexSimpleRodReel.FishWeight 30", "call Rod1 DordevexSimpleRodReel.HookGameObject Fish", "call Rod1 DordevexSimpleRodReel.OnUsingRod",
                "call Rod1 DordevexDetectUse.HoldingRod");
            Assert.True(GameManager.Instance.HoldingRod);
            float start = reel.LineOut;
            Run("press R", "wait 2", "release R");
            // With this reel, two seconds of R takes back 0.3 of line.
            Assert.Equal(start - 0.3f, reel.LineOut, 2);

            // The fish pulls: at clutch 5 line goes out and the tension eases; the rod bends.
            Go("Fish").transform.position = new Vector3(0f, -1f, 11f);
            Engine.RunFrames(1);
            float tension = reel.LineTension;
            Assert.True(Find<FishingRod>("Rod1 Butt").bendWeight > 0f);
            Engine.RunSeconds(1f);
            // After a second at this clutch the tension must have more than halved, as line is let
            // out.
            Assert.True(reel.LineTension < tension / 2f);

            // Clutch up to 10: no line goes out, and the line breaks after long over-strain.
            for (int i = 0; i < 6; i++) Run("press UpArrow", "release UpArrow");
            Assert.Equal(10, reel.ClutchLevel);
            Go("Fish").transform.position = new Vector3(0f, -1f, 12f);
            Engine.RunSeconds(3f);
            // After 3 s of strain the line is worn but not broken; after 8 s more it breaks and
            // the rod straightens.
            Assert.InRange(reel.LineCondition, 1f, 99f);
            Engine.RunSeconds(8f);
            Assert.True(reel.LineCondition <= 0f);
            Assert.Equal(0f, Find<FishingRod>("Rod1 Butt").bendWeight);
        }

        [Fact]
        public void StretchFollowsEachHookedFishAndASnagCountsOncePerFight()
        {
            Load(Scenes.Venue);
            // Waits 2 s before reading the game manager's current fish.
            Run("wait 2");
            DordevexSimpleRodReel reel = Find<DordevexSimpleRodReel>("Rod1");
            DordevexFishBase fish = GameManager.Instance.CurrentFishBase;
            fish.weightInt = 320;
            Run("call Rod1 DordevexSimpleRodReel.HookGameObject Fish", "call Rod1 DordevexSimpleRodReel.OnUsingRod");
            // A weightInt of 320 gives 20 and 640 gives 40, so FishWeight is weightInt / 16.
            Assert.Equal(20, reel.FishWeight);
            // The stretch curve's second key comes from the maximum curve at 10.
            Assert.Equal(reel.MaxStretchCurve.Evaluate(10f), reel.CurrentStretchCurve[1].time);
            // The next fish from the pool weighs 40 lb.
            fish.weightInt = 640;
            // Stopping and starting rod use again makes the reel read the new fish's weight.
            Run("call Rod1 DordevexSimpleRodReel.StopUsingRod", "call Rod1 DordevexSimpleRodReel.OnUsingRod");
            Assert.Equal(40, reel.FishWeight);

            reelPhysics rod = Find<reelPhysics>("Rod1");
            rod.fishOn = true;
            // Start Fight is sent twice on purpose: the small snag must still cost line condition
            // only once.
            MessageDispatcher.SendMessage("Start Fight");
            MessageDispatcher.SendMessage("Start Fight");
            MessageDispatcher.SendMessage(null, "Snagged", "Small", 0f);
            Assert.Equal(97f, rod.LineCondition);
        }

        [Fact]
        public void RodFollowsTheStickOrTiltAndAnIdleRodLosesTheFish()
        {
            Load(Scenes.Venue);
            string lost = null;
            MessageDispatcher.AddListener("Line Snapped", m => lost = m.Type);
            Transform holder = Go("Rod Holder").transform;
            // Full up on the stick for 3 s tilts the holder to 60° on x.
            Run("call \"Rod Holder\" rodJoystickControl.startRodControl", "stick \"Rod Stick\" 0 1", "wait 3");
            Assert.Equal(60f, holder.localEulerAngles.x, 0);
            // With the stick left at rest for 31 s, the hooked fish is lost as "Line Snapped".
            Run("stick \"Rod Stick\" 0 0", "wait 31");
            Assert.Equal("Line Snapped", lost);

            Run("call \"Rod Holder\" rodJoystickControl.stopRodControl", "call \"Rod Holder\" rodTiltScript.startRodTilt");
            // A small x tilt held for 5 s turns the holder to 35° on y; resetting acceleration
            // afterwards keeps later input at rest.
            Input.acceleration = new Vector3(0.1f, 0f, -1f);
            Engine.RunSeconds(5f);
            Input.acceleration = new Vector3(0f, 0f, -1f);
            Assert.Equal(35f, holder.localEulerAngles.y, 0);
        }

        [Fact]
        public void OnScreenButtonsAndSticksReachTheirActions()
        {
            Load(Scenes.Venue);
            Run("call Gear spawnGear.setUpGear \"Peg No. 1\"", "wait 3.5");
            // Rewired player 0 receives every action checked below.
            Player player = ReInput.players.GetPlayer(0);
            // The button name is the failure message, so a failed assert names the button that did
            // not reach its action.
            foreach (var (button, action) in new[] { ("Net", "Landing Net"), ("Strike", "Strike"), ("SetUp", "SetUp"), ("Camera", "Camera"),
                ("DragUp", "Drag Up"), ("DragDown", "Drag Down"), ("Rod1", "Rod1"), ("Pause", "Pause"), ("Reel", "Reel In"), ("Cast", "Cast") })
            {
                Run("click \"" + button + " Button\"");
                Assert.True(player.GetButton(action), button);
            }
            // After reel and then cast are clicked, Cast must not read as held.
            Run("click \"Reel Button\"", "click \"Cast Button\"");
            Assert.False(player.GetButton("Cast"));
            Run("stick \"Move Stick\" 0.5 0", "stick \"Look Stick\" 0 -0.6", "wait 0.1");
            Assert.Equal(0.5f, player.GetAxis("WalkX"));
            Assert.Equal(-0.6f, player.GetAxis("LookY"), 4);
            // A -0.6 look stick turns the test rod to 300° on x, which is -60° expressed in 0 to
            // 360.
            Assert.Equal(300f, Go("Test Rod").transform.localEulerAngles.x, 0);
            Run("stick \"Right Stick\" 1 0", "wait 2");
            Assert.Equal(60f, Go("Tilt Rod").transform.localEulerAngles.y, 0);

            // The bait boat mode: the rod buttons go to the boat.
            Run("click \"Baitboat Button\"", "wait 1", "click \"DropBait Button\"");
            Assert.True(player.GetButton("DropBait"));
            // In bait boat mode the right stick is switched off and the drop bait button reaches
            // its action.
            Assert.False(Find<ETCJoystick>("Right Stick").activated);

            // Playing a fish switches the map: reel in works, the cast does not.
            Run("press B", "release B", "wait 1");
            MessageDispatcher.SendMessage("PlayingFish");
            // With PlayingFish in effect, Space and R are pressed together: only Reel In must
            // register, and the cast and use buttons are hidden.
            Run("wait 0.1", "press Space", "press R");
            Assert.False(player.GetButton("Cast"));
            Assert.True(player.GetButton("Reel In"));
            Assert.False(Go("Cast Button").activeSelf);
            Assert.False(Go("Use Buttons").activeSelf);
            // Once the fish is let go, the controls and the use buttons show again.
            MessageDispatcher.SendMessage("StopPlayingFish");
            Run("wait 0.1");
            // StopPlayingFish must bring back the cast, set-up and use buttons together.
            Assert.True(Go("Cast Button").activeSelf && Go("SetUp Button").activeSelf && Go("Use Buttons").activeSelf);
        }
    }
}
