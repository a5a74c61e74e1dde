/*
 * Plays the venue scene through scripted input and commands, and checks fish spawning and
 * behaviour, a full catch and release, the bait boat, hookbait tracking, marker resets, the bivvy
 * camera and the head torch. Log messages are captured into log for each test. The constructor
 * stores a StartTime value that every test starts with unless it sets its own. Tests read state
 * through scene lookups, FSM variables, static members such as DordevexGatherAreas and
 * GameManager, PlayerPrefs and DBManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using PlayFab;
using PlayFab.ClientModels;
using SIS;
using UMA.CharacterSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The venue's fish, catch, bait boat, hookbait references and marker reset, bivvy, cameras and torch.</summary>
    public class VenueFishJobTests : GameTest, IDisposable
    {
        /// <summary>
        /// Keeps only the message text, so asserts match on fragments of logged lines.
        /// </summary>
        readonly List<string> log = new List<string>();
        void Log(string text, string trace, LogType type) => log.Add(text);
        public VenueFishJobTests()
        {
            Application.logMessageReceived += Log;
            // Every test starts with this StartTime, and the catch test replaces it before
            // loading.
            PlayerPrefs.SetString("StartTime", "6,12");
        }
        public void Dispose() { Application.logMessageReceived -= Log; }


        [Fact]
        public void FishSpawnSizedByTheirOwnFsmSwimAwayTireAndTurn()
        {
            DBManager.SetToPurchased("RiverPack");
            Load(Scenes.Venue);
            // Two frames let the spawned fish and their FSMs set their sizes.
            Engine.RunFrames(2);
            DordevexFishSpecies[] species = Resources.LoadAll("FishSpecies", typeof(DordevexFishSpecies)).Cast<DordevexFishSpecies>().ToArray();
            DordevexFishBase carp = null;
            foreach (DordevexFish fish in UnityEngine.Object.FindObjectsOfType<DordevexFish>())
            {
                // Each fish has its own FSM "Carp Scale": its size, from its species' range, is its own.
                int size = PlayMakerFSM.FindFsmOnGameObject(fish.gameObject, "Carp Scale").FsmVariables.GetFsmInt("Fish Size Int").Value;
                DordevexFishBase fishBase = fish.transform.parent.GetComponent<DordevexFishBase>();
                Assert.Equal(size, fishBase.weightInt);
                // Barbel sizes lie in 32–320, and every other species in 400–960.
                Assert.InRange(size, fish.Species == "Barbel" ? 32 : 400, fish.Species == "Barbel" ? 320 : 960);
                // The scale equals the species curve evaluated at that size, to four decimal
                // places.
                Assert.Equal(species.Single(s => s.name == fish.Species).SpeciesScaleCurve.Evaluate(size), fish.transform.localScale.x, 4);
                // Remembers the Common Carp's base for the movement checks below.
                carp = fish.Species == "Common Carp" ? fishBase : carp;
            }
            // Exactly one Barbel and one Common Carp are in the scene.
            Assert.Equal(new[] { "Barbel", "Common Carp" }, UnityEngine.Object.FindObjectsOfType<DordevexFish>().Select(f => f.Species).OrderBy(n => n));

            float away = carp.DistanceFromPlayer;
            Engine.RunSeconds(2f);
            // Left alone for two seconds, the carp swims at least 1 m further from the player.
            Assert.True(carp.DistanceFromPlayer > away + 1f);
            // Hooking it and pulling with tension and stretch makes the fish fight.
            Run("call \"Hooked Rod\" DordevexSimpleRodReel.OnUsingRod");
            Run("call \"Hooked Rod\" DordevexSimpleRodReel.LineTension 20");
            Run("call \"Hooked Rod\" DordevexSimpleRodReel.LineStretch 100");
            Engine.RunSeconds(5f);
            // Stamina drops below 95 within five seconds, and the fish logs a turn.
            Assert.InRange(carp.CurrentStamina, 0f, 95f);
            Assert.Contains(log, l => l.Contains("Turning around"));
            // A further 35 seconds gives the virtual fish time to feed.
            Engine.RunSeconds(35f);
            // The virtual fish feed on the weed bed by their hangout and splash there.
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<DordevexDestroyObject>(), d => d.transform.position == new Vector3(10f, 0f, 25f));
        }

        [Fact]
        public void VirtualFishFeedOnlyOnFoodFoundWithinTheirHangoutRadius()
        {
            Engine.LoadScene(Scenes.Venue);
            DordevexVirtualFishAI ai = Find<DordevexVirtualFishAI>("Virtual Fish");
            // DoLog makes the AI log its decisions, which the asserts below search.
            ai.DoLog = true;
            // The hangout 4 m from the weed bed, in a 6 m radius; species feeding only on loose feed (none in the
            // lake) or at the surface (no such areas) find nothing.
            Engine.FindInScene("Weed Hangout").transform.position = new Vector3(10f, -2.5f, 29f);
            // Equal minimum and maximum make the hangout radius exactly 6 m.
            ai.HangoutRaduisMinMax = new Vector2(6f, 6f);
            // Two extra species are appended to the existing ones, each weighting only area 4 or
            // area 6 of the seven.
            ai.FishSpecies = ai.FishSpecies.Concat(new[] { 4, 6 }.Select(food => new DordevexVirtualSpecies { SpeciesName = "Feeder " + food,
                SpeciesQuantity = 50, SpeciesMinMaxSize = new Vector2(80f, 960f), AreaWeights = Enumerable.Range(0, 7).Select(i => i == food ? 1f : 0f).ToArray() })).ToArray();
            // Over twenty seconds, Common Carp logs feeding and the added species never do.
            Engine.RunSeconds(20f);
            Assert.Contains(log, l => l.StartsWith("Common Carp") && l.EndsWith(" is feeding."));
            Assert.DoesNotContain(log, l => l.StartsWith("Feeder") && l.EndsWith(" is feeding."));
        }

        [Fact]
        public void TiredFishInTheNetIsCaughtRecordedReleasedAndTheVenueLeft()
        {
            // The name and character recipe let the angler and the catch panel show them, and the
            // all-zero records make any catch a personal best.
            PlayerPrefs.SetString("StartTime", "0,0");
            PlayerPrefs.SetString("Player Name", "Alice");
            PlayerPrefs.SetString("Character", "{\"race\":\"HumanMaleDCS\",\"wardrobe\":{\"Chest\":\"Jacket\"}}");
            PlayerPrefsX.SetIntArray("Species Records", new int[20]);
            // Logs into PlayFab so the catch can be posted to the leaderboard.
            PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = "alice", CreateAccount = true, TitleId = "T1" }, r => { }, e => { });
            Engine.RunFrames(1);
            Load(Scenes.Venue);
            Engine.RunFrames(2);
            // The fish that comes to the net is the one caught (the last spawned is the current one).
            DordevexFishBase fish = UnityEngine.Object.FindObjectsOfType<DordevexFishBase>().OrderBy(f => f == GameManager.Instance.CurrentFishBase).First();
            GameObject carp = fish.FishObject;
            int weight = fish.weightInt;
            Run("call \"Hooked Rod\" DordevexSimpleRodReel.OnUsingRod");
            // Zero stamina makes the fish tired, so pressing N nets it.
            fish.CurrentStamina = 0f;
            Run("press N");
            Run("release N");
            // Thirty seconds cover landing, holding and the results.
            Engine.RunSeconds(30f);

            // Held on the mat, details, record, leaderboard, coins, advert count and session log.
            Assert.True(Vector3.Distance(carp.transform.position, new Vector3(2f, 5f, -3.5f)) < 0.2f);
            // The player stands at the mat, and the fish is held about 0.5 m from that spot along
            // z.
            Assert.Equal(new Vector3(2f, 5f, -3f), Engine.FindInScene("Player").transform.position);
            Assert.True(Engine.FindInScene("Angler").activeSelf);
            // The angler wears the stored recipe's jacket and uses the holding animator.
            Assert.Contains("\"Chest\":\"Jacket\"", Find<DynamicCharacterAvatar>("Angler").GetCurrentRecipe());
            Assert.Equal("Holding Fish", Find<Animator>("Angler").runtimeAnimatorController.name);
            Assert.True(Engine.FindInScene("Fish Caught Panel").activeSelf);
            // The weight text is expected to match the same converter's output.
            string weighs = fishWeightConversion.convert(weight);
            Assert.Equal(new[] { "Common Carp", weighs, "Angler: Alice" }, new[] { "Species Text", "Weight Text", "Angler Text" }.Select(t => Find<Text>(t).text));
            Assert.True(Engine.FindInScene("PB Banner").activeSelf);
            // Index 0 of "Species Records" holds this Common Carp record, now the caught weight.
            Assert.Equal(weight, PlayerPrefsX.GetIntArray("Species Records")[0]);
            Assert.Contains(weighs, Find<Text>("Leaderboard Text").text);
            // Coins pay 10 per whole pound. The weight is in ounces and integer division drops the
            // remainder, so 500 gives 31 × 10 = 310.
            Assert.Equal(weight / 16 * 10, DBManager.GetFunds("coins"));
            // One advert a fish: this catch showed it and started the count again.
            Assert.Equal(0, Find<DordevexAdvertManager>("Adverts").CurrentFishCaught);

            // Release hides the panel and the angler; within a second the fish passes z 3.5, and
            // within ten more it is destroyed.
            Run("click \"ReleaseFish Button\"");
            Assert.False(Engine.FindInScene("Fish Caught Panel").activeSelf);
            Assert.False(Engine.FindInScene("Angler").activeSelf);
            Engine.RunSeconds(1f);
            Assert.True(carp.transform.position.z > 3.5f);
            Engine.RunSeconds(10f);
            // Unity's == treats a destroyed object as null.
            Assert.True(carp == null);

            // Leaving the venue shows session details with one fish and a duration under an hour.
            Run("press Escape", "click \"Leave Button\"", "answer Yes");
            Assert.Contains("Total Fish Caught: 1", UnityEngine.Object.FindObjectOfType<DordevexSessionDetails>().Label.text);
            Assert.Matches("Session Duration: 00h:00m:[0-9]{2}s", UnityEngine.Object.FindObjectOfType<DordevexSessionDetails>().Label.text);
            // Closing the log returns to the menu scene.
            Run("click \"Exit Log Button\"");
            Assert.Equal(Scenes.Menu, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void BaitBoatTakesTheRigDrivesDropsAndLeaves()
        {
            Load(Scenes.Venue);
            Run("call \"Marker Bomb\" GameObject.SetActive True", "wait 8");
            Transform boat = Engine.FindInScene("Bait Boat").transform;
            // B takes control of the boat and turns on its light and the drop button.
            Run("press B");
            Run("release B");
            Assert.True(Engine.FindInScene("Boat Light").activeSelf);
            Assert.True(UnityEngine.Object.FindObjectOfType<DordevexInput>().dropBaitbutton.activeSelf);
            // Alpha1 loads rig 1 onto the boat's rig point.
            Run("press Alpha1");
            Run("release Alpha1");
            GameObject rig = Engine.FindInScene("Boat Rig 1");
            Assert.Equal("Rig Point", rig.transform.parent.name);
            Run("press W");
            // After one second of W, the motor sound has played for about a second and the boat
            // has moved to z ≈ 5.
            Engine.RunSeconds(1f);
            AudioSource motor = Find<AudioSource>("Bait Boat");
            Assert.True(motor.isPlaying);
            Assert.InRange(motor.time, 0.9f, 1.1f);
            Run("release W");
            Assert.InRange(boat.position.z, 4.9f, 5.1f);
            // Steering alone keeps the motor running.
            Run("press D");
            Engine.RunFrames(1);
            // The motor is sampled on two consecutive frames, so a motor that stops for one frame
            // fails the assert.
            bool steering = motor.isPlaying;
            Engine.RunFrames(1);
            Assert.True(steering && motor.isPlaying);
            Run("release D");
            // Space drops the load: a flash message appears, the rig is detached and loose feed
            // spawns.
            Run("press Space");
            Assert.Contains("BAIT & RIG DROPPED", ScoreFlash.Shown);
            Assert.Null(rig.transform.parent);
            Assert.NotNull(Engine.FindInScene("Loose Feed(Clone)"));
            Run("release Space");
            // A second drop with the boat empty shows the refill message.
            Run("press Space");
            Assert.Contains("NOTHING TO DROP, RETURN TO BANK TO REFILL", ScoreFlash.Shown);
            Run("release Space");
            // Pressing B again ends boat control and turns off the light and the drop button.
            Run("press B");
            Assert.False(Engine.FindInScene("Boat Light").activeSelf);
            Assert.False(UnityEngine.Object.FindObjectOfType<DordevexInput>().dropBaitbutton.activeSelf);
            Engine.RunSeconds(3f);
            // Three seconds later the detached rig has sunk to about y = −2.9.
            Assert.InRange(rig.transform.position.y, -3.1f, -2.7f);

            // The marker dropped from the boat measures its depth where it lands.
            Run("release B", "press B", "release B", "press M", "release M", "press Space", "release Space", "wait 8");
            Assert.Equal(-Engine.FindInScene("Marker Bomb").transform.position.y, Find<DordevexMarkerInfo>("Marker Info").Depth, 1);

            // After the venue is loaded again, the bait boat button no longer reaches the old venue's controls.
            ETCJoystick[] old = UnityEngine.Object.FindObjectsOfType<DordevexInput>().Select(i => i.RightJoystick).ToArray();
            Load(Scenes.Venue);
            Run("press B");
            Assert.All(old, j => Assert.False(j.activated));
        }

        [Fact]
        public void HookbaitCountsUnderwaterUnlessNearTheNetAndTheMarkerResets()
        {
            Load(Scenes.Venue);
            GameObject hook = Engine.FindInScene("Hookbait");
            // Toggling the object off and on registers it as BaitRod1.
            hook.SetActive(false);
            hook.SetActive(true);
            Assert.Same(hook, DordevexGatherAreas.BaitRod1);
            Engine.RunSeconds(10f);
            // After ten seconds in the water, one hookbait is counted.
            Assert.Single(DordevexGatherAreas.Hookbaits);
            // Moved near the net, it loses its tag and drops out of the list.
            hook.transform.position = new Vector3(0f, -1f, 3f);
            Engine.RunSeconds(10f);
            Assert.Equal("Untagged", hook.tag);
            Assert.Empty(DordevexGatherAreas.Hookbaits);

            GameObject marker = Engine.FindInScene("Marker Bomb");
            marker.SetActive(true);
            Engine.RunSeconds(8f);
            // ResetFloat sends the marker's FSM back to "Sinking".
            Run("call \"Marker Bomb\" DordevexResetMarker.ResetFloat");
            Assert.Equal("Sinking", marker.GetComponent<PlayMakerFSM>().ActiveStateName);
        }

        [Fact]
        public void TorchLightsThePlayerCameraAndTheBivvySwitchesCameras()
        {
            // Titan is bought, then selected and confirmed, and the gear is set up at peg 1 so the
            // head torch exists.
            SIS.DBManager.SetToPurchased("Titan");
            Load(Scenes.Venue);
            Run("click \"Titan Toggle\"", "click \"Equipment OK\"", "call Gear spawnGear.setUpGear \"Peg No. 1\"");
            Light torch = Find<Light>("Head Torch");
            // The torch button turns the light on and swaps the button's sprite.
            Run("click \"Torch Button\"");
            Assert.True(torch.enabled);
            Assert.Equal("Torch On", Find<Image>("Torch Button").sprite.name);
            // The bivvy switches to its own camera and turns the torch off.
            Run("click \"Bivvy Button\"");
            Assert.True(Find<Camera>("Bivvy Camera").enabled);
            Assert.False(Find<Camera>("Player Camera").enabled);
            Assert.False(torch.enabled);
            // After 2.1 s, pressing W returns to the player camera and turns the torch back on.
            Engine.RunSeconds(2.1f);
            Run("press W");
            Run("release W");
            Assert.True(Find<Camera>("Player Camera").enabled);
            Assert.True(torch.enabled);
        }
    }
}
