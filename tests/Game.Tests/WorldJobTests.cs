/*
 * These tests load the venue scene, run the engine for a set number of seconds or frames, and then
 * check the positions, components and messages of named scene objects. Each test calls Load first,
 * so it starts from a freshly loaded venue. Extra objects are made with Scenes.Obj and Add, and
 * time is then run so the scene's behaviours act on them. Together they cover wind drift,
 * snagging, player grounding and reset, aiming helpers, the single GameManager and the landing
 * net's catch timing.
 */
using com.ootii.Messages;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The venue's world physics helpers and the landing net.</summary>
    public class WorldJobTests : GameTest
    {
        [Fact]
        public void WindPushesWhatIsAboveWaterAndTheFloatRidesTheSurface()
        {
            Load(Scenes.Venue);
            // A wind force given its own zone in the scene keeps it, though the venue has another.
            WindZone still = null;
            DordevexWindzoneForce force = null;
            // The zone is given to the force in the Add callback. The later Assert.Same checks
            // that the force still holds that zone and not the venue's own one.
            Engine.Build(() => { still = Scenes.Obj("Still Zone").Add<WindZone>(); force = Scenes.Obj("Sheltered Leaf").Add<DordevexWindzoneForce>(w => w.WindZone = still); });
            Engine.RunSeconds(3f);
            Assert.Same(still, force.WindZone);
            Vector3 leaf = Engine.FindInScene("Leaf").transform.position;
            // After three seconds of wind, the leaf must have drifted past x = 6.
            Assert.True(leaf.x > 6f, "the leaf drifts down wind: " + leaf);
            Vector3 floatPos = Engine.FindInScene("Float").transform.position;
            // The float must sit just below the surface, between y = -0.2 and 0, within half a
            // unit of x = 0.
            Assert.InRange(floatPos.y, -0.2f, 0f);
            Assert.InRange(floatPos.x, 0f, 0.5f);
        }

        [Fact]
        public void HookbaitSnagsInTheSnagArea()
        {
            Load(Scenes.Venue);
            Engine.RunSeconds(2f);
            GameObject hook = Engine.FindInScene("Hookbait");
            // The venue's own hookbait holds a FixedJoint after two seconds and stays above y =
            // -2.7.
            Assert.NotNull(hook.GetComponent<FixedJoint>());
            Assert.True(hook.transform.position.y > -2.7f);

            // A trigger relaying to the snag passes on the hookbait that entered it.
            GameObject relay = Scenes.Obj("Snag Relay");
            relay.transform.position = new Vector3(5f, -2.8f, 20f);
            // The trigger box is centred at y = -2.8 and is 0.4 tall, so it spans y = -3.0 to
            // -2.6. The second hookbait starts at y = -2.5 with a Rigidbody, so it falls into the
            // box within the one second that is run.
            relay.Add<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(2f, 0.4f, 2f); });
            relay.Add<DordevexTriggerEvent>(t => t.target = Engine.FindInScene("Snag"));
            GameObject hook2 = Scenes.Obj("Hookbait 2");
            hook2.tag = "Hookbait";
            hook2.transform.position = new Vector3(5f, -2.5f, 20f);
            hook2.Add<Rigidbody>();
            hook2.Add<SphereCollider>(c => c.radius = 0.02f);
            Engine.RunSeconds(1f);
            Assert.NotNull(hook2.GetComponent<FixedJoint>());
        }

        [Fact]
        public void PlayerIsKeptOutOfTheWaterAndStepsSound()
        {
            Load(Scenes.Venue);
            GameObject player = Engine.FindInScene("Player");
            CharacterController controller = player.GetComponent<CharacterController>();
            // The scene is run for 3.5 seconds before the player is moved.
            Engine.RunSeconds(3.5f);
            // Standing on the bank (top at 4), then walking: footsteps play.
            controller.Move(Vector3.down);
            // Thirty steps of 0.05 along Z, one per frame, walk the player 1.5 units forward.
            for (int i = 0; i < 30; i++) { controller.Move(new Vector3(0f, 0f, 0.05f)); Engine.RunFrames(1); }
            Assert.True(controller.isGrounded);
            Assert.True(player.GetComponent<AudioSource>().isPlaying);

            // Landing on the lake bed, below the water level (3.6 + half the height), puts the player back.
            Vector3 dry = player.transform.position;
            // The player is placed at y = -1.5 and moved down 0.5, so it lands on the lake bed.
            // Two frames later it must be back within 0.1 of the dry spot recorded before the
            // move.
            player.transform.position = new Vector3(0f, -1.5f, 1f);
            controller.Move(new Vector3(0f, -0.5f, 0f));
            Engine.RunFrames(2);
            Assert.True((dry - player.transform.position).magnitude < 0.1f);
        }

        [Fact]
        public void StartPositionDropsToWaterLevelAfterTheWait()
        {
            Load(Scenes.Venue);
            Transform boat = Engine.FindInScene("Bait Boat Start").transform;
            Engine.RunSeconds(1.5f);
            // At 1.5 s the start marker is still at y = 1. By 2.5 s it is exactly at (3, 0, 5).
            Assert.Equal(1f, boat.position.y);
            Engine.RunSeconds(1f);
            Assert.Equal(new Vector3(3f, 0f, 5f), boat.position);
        }

        [Fact]
        public void AimingHelpersFollowTheFloat()
        {
            Load(Scenes.Venue);
            Engine.RunFrames(2);
            GameObject rod = Engine.FindInScene("Rod Pod");
            Vector3 floatPos = Engine.FindInScene("Float").transform.position;
            Vector3 local = rod.transform.InverseTransformPoint(floatPos);
            // The target angle, taken to three decimals, is Atan2(x, y) in degrees of the float's
            // position in the rod's local frame. It is measured from the local up axis toward
            // local x.
            Assert.Equal(Mathf.Atan2(local.x, local.y) * Mathf.Rad2Deg, rod.GetComponent<get2dAngle>().targetAngle, 3);
            // The relative position is the float's position minus the rod tip at (0, 5.5, 1).
            Assert.Equal(floatPos - new Vector3(0f, 5.5f, 1f), rod.GetComponent<getRelativePosition>().relativePosition);
            // The ship test aims in the X-Y plane only; the sight looks along Z only.
            Vector3 aim = rod.GetComponent<ShipTest>().direction * Vector3.forward;
            Assert.Equal(0f, aim.z, 4);
            Assert.Equal(Vector3.forward, Engine.FindInScene("Marker Sight").transform.forward);
            // The marker stands at its offset from the rod tip (0, 5.5, 1), in the tip's frame.
            Assert.Equal(new Vector3(0f, 5.5f, 2f), Engine.FindInScene("Spawn Marker").transform.position);
            // The buoy jitters by up to 0.1 about where it lies.
            Vector3 buoy = Engine.FindInScene("Marker Buoy").transform.position;
            Assert.InRange(buoy.x, -6f, -5.9f);
            Assert.InRange(buoy.y, 0f, 0.1f);
            Assert.InRange(buoy.z, 20f, 20.1f);
        }

        [Fact]
        public void GameManagerStaysSingleAcrossLoads()
        {
            Load(Scenes.Venue);
            GameManager first = GameManager.Instance;
            Assert.Equal("Game Manager", first.name);
            GameManager copy = Object.Instantiate(first);
            Engine.RunFrames(1);
            // Unity reports a destroyed object as equal to null, so this shows the copy was
            // removed within one frame.
            Assert.True(copy == null);
            Assert.Same(first, GameManager.Instance);

            Load(Scenes.Venue);
            // Loading the venue again gives a new, non-null instance in place of the first.
            Assert.NotSame(first, GameManager.Instance);
            Assert.True(GameManager.Instance != null);
        }

        [Fact]
        public void FishStayingInTheNetIsCaughtOnce()
        {
            Load(Scenes.Venue);
            int caught = 0;
            MessageDispatcher.AddListener("Fish Caught", m => caught++);
            Engine.FindInScene("Fish").transform.position = new Vector3(0f, 0f, 2f);
            // The fish is moved into the net. No catch has come at 0.9 s, one has come by 1.4 s,
            // and none more follow in the next two seconds.
            Engine.RunSeconds(0.9f);
            Assert.Equal(0, caught);
            Engine.RunSeconds(0.5f);
            Assert.Equal(1, caught);
            Engine.RunSeconds(2f);
            Assert.Equal(1, caught);
        }

        [Fact]
        public void FishLeavingTheNetStartsOver()
        {
            Load(Scenes.Venue);
            int caught = 0;
            MessageDispatcher.AddListener("Fish Caught", m => caught++);
            Transform fish = Engine.FindInScene("Fish").transform;
            fish.position = new Vector3(0f, 0f, 2f);
            Engine.RunSeconds(0.8f);
            // The fish leaves the net for 0.1 s between two stays of 0.8 s each. Together they add
            // up to 1.6 s, but no catch is sent, because leaving resets the time spent in the net.
            fish.position = new Vector3(0f, -1f, 10f);
            Engine.RunSeconds(0.1f);
            fish.position = new Vector3(0f, 0f, 2f);
            Engine.RunSeconds(0.8f);
            Assert.Equal(0, caught);
        }
    }
}
