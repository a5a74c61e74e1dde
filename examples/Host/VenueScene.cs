/*
 * Builds the venue in code: the bank and lake bed colliders, a spawn pool, three pegs, three rods,
 * the fish, the landing net and test helpers. It then calls World and the three other venue
 * builders in a fixed order. VenueTackleScene.Build looks up objects made here by name ("Peg No.
 * 1" to "Peg No. 3", "Rod1" to "Rod3", and "Player" from World), so this method and World must run
 * before it.
 */
using UnityEngine;
using PathologicalGames;
using TerrainRiverbedTools.Splines;
using static Host.Scenes;

namespace Host
{
    /// <summary>The venue: a bank and a lake bed under water at height 0, pegs, rods, the fish and the helpers that the
    /// fishing scripts use.</summary>
    public static class VenueScene
    {
        public static void Build()
        {
            GameObject bank = Obj("Bank");
            // The bank box is 4 high and centred at y 2, so it spans y 0 to 4 with its top at 4.
            // It is 100 deep and centred at z -50, so it covers z -100 to 0.
            bank.transform.position = new Vector3(0f, 2f, -50f);
            bank.Add<BoxCollider>(b => b.size = new Vector3(200f, 4f, 100f));
            GameObject bed = Obj("Lake Bed");
            // Unity throws when an object is given a tag that is not defined in the project's
            // tags; the same holds for "Fish" and "Hookbait" below.
            bed.tag = "LakeBed-Ground";
            // The bed box spans y -5 to -3 and z 0 to 100, so it starts where the bank ends and
            // its top is 3 below the water at height 0.
            bed.transform.position = new Vector3(0f, -4f, 50f);
            bed.Add<BoxCollider>(b => b.size = new Vector3(200f, 2f, 100f));
            // "Other" is the pool name that castBomb on each rod is given in VenueTackleScene to
            // spawn its lead from.
            Obj("Other Pool").Add<SpawnPool>(p => p.poolName = "Other");

            // The tackle scene later finds these objects by their names "Peg No. 1" to "Peg No.
            // 3", tags them "Peg" and moves them along the bank.
            for (int i = 1; i <= 3; i++) Obj("Peg No. " + i).Add<pegDetails>(p => p.pegName = "Peg " + i);

            string[] rods = { "Rod1", "Rod2", "Rod3" };
            foreach (string rod in rods)
                Obj(rod).Add<rodDetails>(r => { r.rodTypeUsed = (rodDetails.rodType)System.Enum.Parse(typeof(rodDetails.rodType), rod); r.testCurve = rodDetails.rodTestCurve.threeAndOneQuarter; });

            GameObject fish = Obj("Fish");
            fish.tag = "Fish";
            fish.transform.position = new Vector3(0f, -1f, 10f);
            fish.Add<FishStats>(f => f.fishSize = 10f);
            // Being kinematic and without gravity, the fish holds its place at y -1, under the
            // water, until a script moves it.
            fish.Add<Rigidbody>(r => { r.isKinematic = true; r.useGravity = false; });
            fish.Add<SphereCollider>(c => c.radius = 0.3f);

            GameObject net = Obj("Landing Net");
            net.transform.position = new Vector3(0f, 0f, 2f);
            net.Add<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(1f, 1f, 1f); });
            net.Add<DordevexLandingNet>();

            GameObject weights = Obj("Weight Test");
            weights.Add<WeightConversion>(w => w.inputFishWeightInOz = 40);
            weights.Add<mathScript>(m => m.fishWeight = 25);

            Obj("Rig Check").Add<DordevexDeadbaitAssess>();
            Obj("Line Spline").Add<BezierSpline>();
            Obj("Debug Messages").Add<DordevexDebugMessage>();
            Obj("Game Manager").Add<GameManager>(g => { g.FishHeldPosition = Obj("Fish Held Position"); g.FishReleasePosition = Obj("Fish Release Position"); });
            // World creates "Player", which VenueTackleScene.Build looks up, so World has to run
            // before the three builders.
            World();
            VenueWorldScene.Build();
            VenueTackleScene.Build();
            VenueFishScene.Build();
        }

        /// <summary>Wind, water and the player: the world physics helpers.</summary>
        static void World()
        {
            GameObject wind = Obj("Wind Zone");
            wind.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            WindZone zone = wind.Add<WindZone>(w => w.windMain = 1f);

            GameObject floatObj = Obj("Float");
            floatObj.transform.position = new Vector3(0f, 0.5f, 20f);
            floatObj.Add<SphereCollider>(c => c.radius = 0.05f);
            floatObj.Add<DordevexWindzoneForce>(w => w.WindInheritFactor = 0.2f);
            floatObj.Add<DordevexBuoyantForce>(b => b.Buoyancy = 1.5f);
            floatObj.Add<lookatVelocity>();
            // This reads a Rigidbody that must already be on the float from the components added
            // above; if there is none, GetComponent returns null and this line throws.
            floatObj.GetComponent<Rigidbody>().drag = 3f;

            GameObject leaf = Obj("Leaf");
            leaf.transform.position = new Vector3(5f, 2f, 20f);
            // The leaf's wind force is handed the wind zone made above directly; the float's wind
            // force gets no zone here.
            leaf.Add<WindzoneForce>(w => { w.WindZone = zone; w.WindInheritFactor = 0.5f; });
            leaf.GetComponent<Rigidbody>().useGravity = false;

            GameObject hook = Obj("Hookbait");
            hook.tag = "Hookbait";
            // The hookbait body keeps the Rigidbody default of gravity on, so from y -2.5 it falls
            // into the snag trigger below it.
            hook.transform.position = new Vector3(0f, -2.5f, 20f);
            hook.Add<Rigidbody>();
            hook.Add<SphereCollider>(c => c.radius = 0.02f);
            GameObject snag = Obj("Snag");
            snag.transform.position = new Vector3(0f, -2.8f, 20f);
            // Centred at y -2.8 and 0.4 high, the snag trigger spans y -3.0 to -2.6, so it rests
            // on the bed's top at -3.
            snag.Add<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(2f, 0.4f, 2f); });
            snag.Add<DordevexSnag>(s => { s.DoLog = true; s.odds = new[] { 1f, 0f }; });

            GameObject player = Obj("Player");
            player.transform.position = new Vector3(0f, 5f, -5f);
            // With the default centre and a height of 2, the controller's bottom is at y 4, the
            // top of the bank.
            player.Add<CharacterController>(c => c.height = 2f);
            player.Add<DordevexBlockWater>();
            player.Add<FootstepHandler>(f => f.sounds = new[] { Clip("Step 1", 0.3f), Clip("Step 2", 0.3f) });
            GameObject boat = Obj("Bait Boat Start");
            boat.transform.position = new Vector3(3f, 1f, 5f);
            boat.Add<DordevexSetStartPos>(s => s.waitTime = 2f);

            GameObject rod = Obj("Rod Pod");
            rod.transform.position = new Vector3(0f, 4.5f, -1f);
            GameObject rodTip = Obj("Rod Tip", rod);
            // Relative to the unrotated pod at (0, 4.5, -1), the tip sits at world position (0,
            // 5.5, 1).
            rodTip.transform.localPosition = new Vector3(0f, 1f, 2f);
            rod.Add<ShipTest>(s => { s.targetObject = floatObj; s.rodObject = rodTip; });
            rod.Add<get2dAngle>(g => g.target = floatObj.transform);
            rod.Add<getRelativePosition>(g => { g.hookObject = floatObj; g.rodTipObject = rodTip; });
            Obj("Marker Sight").Add<LookatonZaxis>(l => l.target = floatObj.transform);
            Obj("Spawn Marker").Add<spawnPositionTest>(s => { s.targetObject = rodTip; s.offset = new Vector3(0f, 0f, 1f); });
            // Add returns the component, and its transform is the buoy object's transform, so this
            // line places the buoy.
            Obj("Marker Buoy").Add<DordevexNoise>().transform.position = new Vector3(-6f, 0f, 20f);
        }
    }
}
