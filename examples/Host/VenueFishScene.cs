/*
 * Builds the fish and catch side of the "Venue" scene after first making one splash prefab, which
 * the fish base, the virtual fish AI and the random splash all share. Fish makes the fish base and
 * two species prefabs, registers them as resources, and sets up pooling, spawning, the hooked rod
 * and ambient fish. Catch wires the angler, catch panels, coins, session log and a three-state
 * "Catch" FSM. BaitBoat, Baits and Bivvy add the boat, the hookbait and marker scripts, and the
 * cameras and torch. Many objects come from the scene, and Catch needs the "Playing Fish" object
 * that Fish creates, so the call order in Build matters. Five nested FsmStateAction classes supply
 * the FSM steps.
 */
using com.ootii.Messages;
using ControlFreak2;
using HutongGames.PlayMaker;
using PathologicalGames;
using Pathfinding;
using RootMotion.FinalIK;
using UMA.CharacterSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    /// <summary>The venue's fish: the fish pool, spawn points and species prefabs with their "Carp Scale" FSM, shapes and
    /// materials, the virtual fish AI; the catch: net, panels, records, coins, session log and leaving; the bait boat;
    /// the hookbait's references; the bivvy, cameras and torch.</summary>
    public static class VenueFishScene
    {
        public static void Build()
        {
            GameObject splash = Engine.MakePrefab(Obj("Splash"));
            // The splash prefab has one AudioSource and one array of two one-second blank clips,
            // shared by the splash script and the random-sound script.
            AudioSource sound = splash.Add<AudioSource>();
            AudioClip[] clips = { Clip("Splash 1", 1f), Clip("Splash 2", 1f) };
            splash.Add<splashScript>(s => s.splashSounds = clips);
            splash.Add<DordevexPlayRandomSoundOnAwake>(s => { s.audioSource = sound; s.SplashClips = clips; });
            splash.Add<DordevexDestroyObject>();
            // Touch controls are built only when no DordevexInput exists yet, so building again
            // does not add a second set.
            if (Object.FindObjectOfType<DordevexInput>() == null) Input();
            Fish(splash);
            Catch();
            BaitBoat();
            Baits();
            Bivvy();
        }

        /// <summary>The "Carp Scale" FSM's step: a random size in ounces, min to max, into "Fish Size Int".</summary>
        public class RandomSize : FsmStateAction
        {
            /// <summary>
            /// Bounds in ounces, both inclusive.
            /// </summary>
            public int min, max;
            public FsmInt store;
            /// <summary>
            /// Random.Range with ints excludes its upper bound, hence max + 1: for the carp, min
            /// 400 and max 960 give 400 to 960. Finish ends the action at once.
            /// </summary>
            public override void OnEnter() { store.Value = Random.Range(min, max + 1); Finish(); }
        }

        /// <summary>
        /// Builds one species prefab: tag "Fish", the "Carp Scale" FSM whose one state stores a
        /// size in "Fish Size Int", and the fish script pointing at the shared fish base. It also
        /// gets a kinematic body without gravity, a 0.3 sphere collider, front and rear hand
        /// positions, and a "Body" child whose skinned mesh has two vertices 0.6 apart on z. It is
        /// registered as "Fish/" plus the species, and body is handed back for species scripts.
        /// </summary>
        static GameObject FishPrefab(string species, int min, int max, GameObject fishBase, out GameObject body)
        {
            GameObject f = Obj(species);
            f.tag = "Fish";
            PlayMakerFSM fsm = f.Add<PlayMakerFSM>(p => p.FsmName = "Carp Scale");
            fsm.AddState("Size", PlayMakerFSM.Make<RandomSize>(a => { a.min = min; a.max = max; a.store = fsm.FsmVariables.GetFsmInt("Fish Size Int"); }));
            f.Add<DordevexFish>(d => { d.DoLog = true; d.Species = species; d.FishBase = fishBase; });
            f.Add<Animator>();
            f.Add<Rigidbody>(r => { r.isKinematic = true; r.useGravity = false; });
            f.Add<SphereCollider>(c => c.radius = 0.3f);
            f.Add<DordevexHandPositions>(h => { h.FrontPosObject = Obj("Front Pos", f); h.RearPosObject = Obj("Rear Pos", f); });
            body = Obj("Body", f);
            body.Add<SkinnedMeshRenderer>(s => s.sharedMesh = new Mesh { vertices = new[] { new Vector3(0f, 0f, 0.3f), new Vector3(0f, 0f, -0.3f) } });
            Engine.RegisterResource("Fish/" + species, Engine.MakePrefab(f));
            return f;
        }

        /// <summary>
        /// One school, named after its prefab and enabled, spawning amount fish.
        /// </summary>
        static DordevexFishSchool School(GameObject prefab, int amount) => new DordevexFishSchool { name = prefab.name, SpeciesPrefab = prefab, AmountToSpawn = amount, Enabled = true };

        static void Fish(GameObject splash)
        {
            // Tags the player and landing net from the scene, then places the held-fish and
            // release points at fixed positions.
            Engine.FindInScene("Player").tag = "Player";
            GameObject net = Engine.FindInScene("Landing Net");
            net.tag = "Landing Net";
            net.Add<DordevexNetControl>(n => n.offset = new Vector3(0f, -5f, 7f));
            Engine.FindInScene("Fish Held Position").Add<DordevexFishPosition>().transform.position = new Vector3(2f, 5f, -3.5f);
            Engine.FindInScene("Fish Release Position").Add<DordevexFishReleasePoint>().transform.position = new Vector3(0f, -0.5f, 3f);

            // One fish base prefab with pathfinding components, shared by both species.
            GameObject fishBase = Engine.MakePrefab(Obj("Fish Base"));
            fishBase.Add<Seeker>();
            fishBase.Add<AIPath>();
            fishBase.Add<DordevexFishBase>(b =>
            {
                b.DoLog = true;
                b.SplashGameObject = splash;
                b.RegularSwimSpeed = 3f;
                // A single-key curve gives 3 at every time; the radius curve rises from 0 at time
                // 0 to 1 at time 100.
                b.StaminaDecreaseCurve = new AnimationCurve(new Keyframe(0f, 3f));
                b.RadiusDecreaseCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(100f, 1f));
            });
            // Common carp of 400 to 960 ounces; its body gets a procedural skin, shape and mouth
            // scripts, and hold points that reuse the prefab's Front Pos and Rear Pos children.
            GameObject carp = FishPrefab("Common Carp", 400, 960, fishBase, out GameObject body);
            SkinnedMeshRenderer skin = body.GetComponent<SkinnedMeshRenderer>();
            skin.sharedMaterial = new ProceduralMaterial { name = "Carp Skin" };
            body.Add<DordevexRandomCarpShape>();
            body.Add<DordevexCarpMouth>();
            body.Add<DordevexHoldPoints>(h => { h.skin = skin; h.FrontPoint = carp.transform.Find("Front Pos").gameObject; h.RearPoint = carp.transform.Find("Rear Pos").gameObject; });
            // Barbel of 32 to 320 ounces; both material scripts get the same two skins, the colour
            // script a two-key gradient, and the shape script the blend shapes Belly at index 1
            // and Head at index 2.
            GameObject barbel = FishPrefab("Barbel", 32, 320, fishBase, out body);
            Material[] skins = { new Material { name = "Barbel Bronze" }, new Material { name = "Barbel Gold" } };
            body.Add<DordevexSetRandomMaterial>(m => { m.Materials = skins; m.renderer = body.GetComponent<SkinnedMeshRenderer>(); });
            body.Add<DordevexRandomMaterial>(m => m.materials = skins);
            Gradient colours = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(0.6f, 0.5f, 0.3f), 0f), new GradientColorKey(new Color(0.8f, 0.7f, 0.4f), 1f) } };
            body.Add<DordevexRandomMaterialColour>(m => m.colours = colours);
            body.Add<DordevexRandomFishShape>(m => m.shapes = new[] { new DordevexRandomFishShape.FishShape { Name = "Belly", IndexNum = 1 }, new DordevexRandomFishShape.FishShape { Name = "Head", IndexNum = 2 } });
            body.Add<RandomCarpShape>();

            Obj("Fish Pool").Add<SpawnPool>(p => p.poolName = "Fish");
            Obj("Fish Spawn 1").Add<DordevexSpawnPoint>().transform.position = new Vector3(-5f, -2f, 10f);
            Obj("Fish Spawn 2").Add<DordevexSpawnPoint>().transform.position = new Vector3(5f, -2f, 11f);
            // The carp is the base species and the barbel the DLC species, one fish per school
            // each.
            Obj("Fish Spawner").Add<SpawnFish>(s => { s.DoLog = true; s.Species = new[] { School(carp, 1) }; s.DLCSpecies = new[] { School(barbel, 1) }; });
            Obj("Species Test").Add<DordevexTestLoad>();
            GameObject scaled = Obj("Scale Setup");
            Obj("Scale Model", scaled);
            // The scale model is set for a 320-ounce fish, on a curve from 0.3 at 16 ounces to 1.2
            // at 960.
            scaled.Add<DordevexFishScaleSetup>(s => { s.FishSize = 320; s.scaleCurve = new AnimationCurve(new Keyframe(16f, 0.3f), new Keyframe(960f, 1.2f)); });
            // The rod that holds the hooked fish: its tension and stretch are set with `call`, as its reel would set them.
            GameObject rod = Obj("Hooked Rod", Engine.FindInScene("Player")), tip = Obj("Hooked Rod Tip", rod);
            // The rod is a child of the player, and its tip sits 3 down and 7 forward of the rod.
            tip.transform.localPosition = new Vector3(0f, -3f, 7f);
            rod.Add<DordevexSimpleRodReel>(r => { r.DoLog = true; r.RodTipGameObject = tip; });

            GameObject hangout = Obj("Weed Hangout");
            // The weed hangout is found by its "Hangout" tag and placed out in the water.
            hangout.tag = "Hangout";
            hangout.transform.position = new Vector3(10f, -2.5f, 26f);
            Obj("Virtual Fish").Add<DordevexVirtualFishAI>(v =>
            {
                // One virtual species: 100 common carp of 80 to 960 ounces, with its own area
                // weights; the AI updates at rate 1 and does not fetch fish data.
                v.FishSpecies = new[] { new DordevexVirtualSpecies { SpeciesName = "Common Carp", SpeciesQuantity = 100, SpeciesMinMaxSize = new Vector2(80f, 960f), AreaWeights = new[] { 0f, 0f, 1f } } };
                v.AreaWeights = new[] { 1f };
                v.SplashGameObjects = new[] { splash };
                v.SplashOdds = new[] { 0f, 1f };
                v.UpdateRate = 1;
                v.GetFishData = false;
            });
            // If no DordevexRandomWeather exists when this runs, the school's RandomWeather stays
            // null.
            Obj("Fish School").Add<DordevexMobileFishSchool>(s => { s.HungerRate = 0.5f; s.RandomWeather = Object.FindObjectOfType<DordevexRandomWeather>(); });
            Obj("Random Splash").Add<DordevexRandomSplash>(s => { s.SplashGameObjects = new[] { splash }; s.SplashOdds = new[] { 0f, 1f }; }).transform.position = new Vector3(-4f, -1f, 12f);
            GameObject playing = Obj("Playing Fish");
            // The "Playing Fish" object with its message sender is fetched again in Catch.
            playing.Add<DordevexDetectPlayingFish>();
            playing.Add<DordevexSendOotiMessage>();
        }

        /// <summary>The catch FSM's wait: the message of that name sends the FSM the event of the same name.</summary>
        public class OnMessage : FsmStateAction
        {
            public string message;
            public PlayMakerFSM owner;
            /// <summary>
            /// Listens from each entry; on hearing the message it unsubscribes, so one entry reacts
            /// once, then sends the FSM an event of the same name. The owner check skips the event
            /// when the FSM has been destroyed.
            /// </summary>
            public override void OnEnter() => MessageDispatcher.AddListener(message, Heard);
            void Heard(IMessage m)
            {
                MessageDispatcher.RemoveListener(message, Heard);
                if (owner) owner.SendEvent(message);
            }
        }

        /// <summary>The catch FSM's step: the netted fish's species and weight (the current fish base's) go to the
        /// catch scripts.</summary>
        public class CatchSteps : FsmStateAction
        {
            public DordevexReleaseFish release;
            public DordevexHoldFish hold;
            public DordevexCatchDetails details;
            public DordevexPersonalRecords records;
            public DordevexCoinPanel coins;
            public DordevexAdvertManager adverts;

            public override void OnEnter()
            {
                // The fish comes from the game manager's current fish base; its species comes from
                // the DordevexFish on FishObject, and the same weightInt goes to details, records
                // and coins.
                DordevexFishBase fish = GameManager.Instance.CurrentFishBase;
                string species = fish.FishObject.GetComponent<DordevexFish>().Species;
                release.FishCaught();
                hold.SetHands();
                details.SetData(species, fish.weightInt);
                records.CheckRecords(species, fish.weightInt);
                coins.SubmitCoins(fish.weightInt);
                adverts.AddCatchCount();
                // Finish lets the state's FINISHED transition move the FSM to Holding.
                Finish();
            }
        }

        /// <summary>The catch FSM's wait for an input action: it runs the action's work when the action is pressed.</summary>
        public class OnAction : FsmStateAction
        {
            public string action;
            public UnityAction run;
            /// <summary>
            /// Polled on every update while the state is active; GetButtonDown is true only in the
            /// frame of the press, so one press runs the action once.
            /// </summary>
            public override void OnUpdate() { if (Rewired.ReInput.players.GetPlayer(0).GetButtonDown(action)) run(); }
        }

        static Text Label(string name, GameObject parent) => Obj(name, parent).Add<Text>();

        static void Click(GameObject button, UnityAction onClick) => button.Add<Button>().onClick.AddListener(onClick);

        static void Catch()
        {
            // The angler starts inactive, and CharacterScene.Wardrobe runs before the UMA loader
            // script is added.
            GameObject angler = Obj("Angler", null, false);
            FullBodyBipedIK ik = angler.Add<FullBodyBipedIK>();
            angler.Add<Animator>();
            DynamicCharacterAvatar avatar = angler.Add<DynamicCharacterAvatar>();
            CharacterScene.Wardrobe();
            DordevexLoadUMA uma = angler.Add<DordevexLoadUMA>(u => { u.DefaultCharacter = "{}"; u.HoldingFishAnimatorController = new RuntimeAnimatorController { name = "Holding Fish" }; });
            GameObject mat = Obj("Unhooking Mat");
            mat.transform.position = new Vector3(2f, 5f, -4f);
            DordevexHoldFish hold = mat.Add<DordevexHoldFish>(h =>
            {
                h.ik = ik; h.GameCharacter = angler; h.loadUMA = uma;
                h.LeftTarget = Obj("Left Hand Target", mat); h.RightTarget = Obj("Right Hand Target", mat);
            });
            // When UMA has created the avatar, the hold script is told through CharacterLoaded.
            avatar.CharacterCreated.AddListener(d => hold.CharacterLoaded());
            Engine.FindInScene("Player").Add<DordevexMovePlayer>();

            // The caught panel and the details panel both start inactive; the details labels are
            // children of the details panel.
            GameObject caught = Obj("Fish Caught Panel", null, false), panel = Obj("Catch Details Panel", null, false);
            DordevexCatchDetails details = Obj("Catch Details").Add<DordevexCatchDetails>(d =>
            {
                d.SpeciesText = Label("Species Text", panel); d.WeightText = Label("Weight Text", panel);
                d.AnglerText = Label("Angler Text", panel); d.DateText = Label("Date Text", panel); d.PlatformText = Label("Platform Text", panel);
            });
            DordevexReleaseFish release = Obj("Release").Add<DordevexReleaseFish>(r => { r.FishCaughtPanel = caught; r.CatchDetailsPanel = panel; });
            GameObject coinsPanel = Obj("Coins Panel", null, false);
            DordevexCoinPanel coins = Obj("Coins").Add<DordevexCoinPanel>(c =>
            {
                c.CoinsPanel = coinsPanel; c.CoinsEarnedText = Label("Coins Earned Text", coinsPanel);
                c.FinalCoinsText = Label("Final Coins Text", coinsPanel); c.DoubleCoinsGameObject = Obj("Double Coins", coinsPanel);
            });
            Obj("Save Data").Add<DordevexSaveData>();
            // The session details (with the pause menu's texts, where the tackle's part of the venue has not made them).
            GameObject records = Engine.FindInScene("Session Details") ?? Obj("Session Details"), board = Obj("Leaderboard Panel", null, false);
            // An existing "Session Details" and its component are reused; otherwise both are made
            // here, with a new hidden pause menu holding the session texts.
            DordevexSessionDetails session = records.GetComponent<DordevexSessionDetails>() ?? records.Add<DordevexSessionDetails>(s =>
            {
                s.PausePanel = Obj("Pause Menu", null, false); s.SessionText = Label("Session Text", s.PausePanel); s.Label = Label("Session Log", s.PausePanel);
            });
            // The log panel is the session label's parent: the new pause menu when made here, or
            // whatever holds the existing label.
            GameObject logPanel = session.Label.transform.parent.gameObject;
            records.Add<DordevexShowLeaderboard>(l => { l.LeaderboardPanel = board; l.LeaderboardTextObject = Label("Leaderboard Text", board); });
            DordevexPersonalRecords personal = records.Add<DordevexPersonalRecords>(p => { p.PbBanner = Obj("PB Banner", null, false); p.coinPanel = coins; });
            DordevexAdvertManager adverts = Obj("Adverts").Add<DordevexAdvertManager>(a => a.IsFreeVersion = true);

            // Needs the "Playing Fish" object that Fish made, so Fish must run first.
            DordevexSendOotiMessage send = Engine.FindInScene("Playing Fish").GetComponent<DordevexSendOotiMessage>();
            // Releasing does three things in order: release the fish, send "Fish Released", free
            // the angler's hands.
            UnityAction releaseFish = () => { release.ReleaseFish(); send.SendMessage("Fish Released"); hold.UnsetHands(); };
            Click(Obj("Release Button", caught), releaseFish);
            // The on-screen "ReleaseFish Button" (action "ReleaseFish") shows with the caught fish and releases it too.
            Engine.FindInScene("ReleaseFish Button")?.transform.SetParent(caught.transform, false);
            PlayMakerFSM fsm = Obj("Catch").Add<PlayMakerFSM>(f => f.FsmName = "Catch");
            // Wait hears "Fish Caught" and moves to Caught, which runs CatchSteps and finishes
            // into Holding; Holding runs release on the ReleaseFish action and returns to Wait on
            // "Fish Released".
            fsm.AddState("Wait", PlayMakerFSM.Make<OnMessage>(a => { a.message = "Fish Caught"; a.owner = fsm; }))
               .AddState("Caught", PlayMakerFSM.Make<CatchSteps>(a =>
               {
                   a.release = release; a.hold = hold; a.details = details; a.records = personal; a.coins = coins; a.adverts = adverts;
               }))
               .AddState("Holding", PlayMakerFSM.Make<OnAction>(a => { a.action = "ReleaseFish"; a.run = releaseFish; }), PlayMakerFSM.Make<OnMessage>(a => { a.message = "Fish Released"; a.owner = fsm; }))
               .AddTransition("Wait", "Fish Caught", "Caught").AddTransition("Caught", "FINISHED", "Holding").AddTransition("Holding", "Fish Released", "Wait");

            // Leaving goes back to Main Menu, with the log panel and session details given to the
            // leave script.
            DordevexLeaveLevel leave = Obj("Leave").Add<DordevexLeaveLevel>(l => { l.SceneName = Scenes.Menu; l.LogPanel = logPanel; l.sessionDetails = session; });
            Click(Obj("Leave Button", session.PausePanel), leave.OnClick);
            Click(Obj("Exit Log Button", logPanel), leave.ExitLog);
        }

        static void Input()
        {
            GameObject controls = Obj("Touch Controls");
            DordevexInput input = controls.Add<DordevexInput>(i =>
            {
                i.CFLeftJoystick = Obj("Left Stick", controls).Add<TouchJoystick>();
                i.CFLookJoystick = Obj("Look Stick", controls).Add<TouchJoystick>();
                i.RightJoystick = Obj("Right Stick", controls).Add<ETCJoystick>();
                i.dropBaitbutton = Obj("Drop Bait Button", controls, false);
                // The three control-object arrays share one empty array.
                i.controlObjects = i.PlayingFishControlObjects = i.ControlsToHideWhenPlayingFish = new GameObject[0];
            });
            // The drop bait button starts inactive and calls DropBaitButtonDown when clicked.
            Click(input.dropBaitbutton, input.DropBaitButtonDown);
        }

        /// <summary>The bait boat FSM's step: the boat stick's axes (the actions BoatX and BoatY of the "Bait Boat"
        /// map) drive and steer the boat and its motor effects.</summary>
        public class DriveBoat : FsmStateAction
        {
            public DordevexBaitboatControl boat;
            public DordevexBaitBoatFx fx;

            public override void OnUpdate()
            {
                Rewired.Player player = Rewired.ReInput.players.GetPlayer(0);
                // Each update the boat reads BoatY as throttle and BoatX as steering, also written
                // to the effects. With BoatY 0.5, BoatX -1, MaxSpeed 2 and MaxTurnSpeed 45, it
                // moves 1 unit a second and turns -45 degrees a second. It rotates before it
                // moves, so each step follows the new heading.
                fx.Accel = player.GetAxis("BoatY");
                fx.Steer = player.GetAxis("BoatX");
                boat.currentSpeed = fx.Accel * boat.MaxSpeed;
                boat.currentTurnSpeed = fx.Steer * boat.MaxTurnSpeed;
                boat.transform.Rotate(0f, boat.currentTurnSpeed * Time.deltaTime, 0f);
                boat.transform.position += boat.transform.forward * (boat.currentSpeed * Time.deltaTime);
            }
        }

        static void BaitBoat()
        {
            GameObject feed = Engine.MakePrefab(Obj("Loose Feed"));
            // The loose feed prefab is tagged as a loose-feed area and gets a small rigidbody
            // sphere.
            feed.tag = "Loose Feed Area";
            feed.Add<Rigidbody>();
            feed.Add<SphereCollider>(c => c.radius = 0.1f);
            // Rod 1's end rig, waiting on the bank for the boat to take it out.
            GameObject rig = Obj("Boat Rig 1");
            // Rod 1's rig is placed on the bank near the boat, matched by the boat through its
            // name.
            rig.transform.position = new Vector3(1f, 4.1f, -1f);
            rig.Add<Rigidbody>();
            rig.Add<SphereCollider>(c => c.radius = 0.02f);

            GameObject boat = Obj("Bait Boat");
            boat.transform.position = new Vector3(2f, 0f, 3f);
            DordevexBaitBoatFx fx = boat.Add<DordevexBaitBoatFx>(f =>
            {
                // The motor sound is a looping two-second blank clip.
                f.audioSource = boat.Add<AudioSource>(a => { a.clip = Clip("Motor", 2f); a.loop = true; });
                f.emitter = Obj("Wake Left", boat).Add<ParticleEmitter>();
                f.emitter2 = Obj("Wake Right", boat).Add<ParticleEmitter>();
            });
            DordevexBaitboatControl control = boat.Add<DordevexBaitboatControl>(c =>
            {
                c.MaxSpeed = 2f; c.MaxTurnSpeed = 45f;
                // The marker name "Marker Bomb" is the object Baits takes from the scene.
                c.LoosefeedGameObject = feed; c.Rig1Name = rig.name; c.MarkerName = "Marker Bomb";
                c.DropPointGameObject = Obj("Drop Point", boat); c.RigPointGameObject = Obj("Rig Point", boat); c.LightGameObject = Obj("Boat Light", boat);
                c.RigPointGameObject.transform.localPosition = new Vector3(0f, 0.3f, 0f); // above the water, as on a boat
            });
            // One state only, so the drive step runs on every update.
            boat.Add<PlayMakerFSM>(f => f.FsmName = "Bait Boat").AddState("Drive", PlayMakerFSM.Make<DriveBoat>(a => { a.boat = control; a.fx = fx; }));
        }

        static void Baits()
        {
            GameObject marker = Engine.FindInScene("Marker Bomb");
            // Adds a "Reset" transition from "On Bottom" back to "Sinking" to the marker's
            // existing FSM and gives that FSM to the reset script.
            PlayMakerFSM markerFsm = marker.GetComponent<PlayMakerFSM>().AddTransition("On Bottom", "Reset", "Sinking");
            marker.Add<DordevexResetMarker>(r => r.FSM = markerFsm);
            GameObject hookbait = Engine.FindInScene("Hookbait");
            hookbait.Add<DordevexSendBaitRef>();
            hookbait.Add<DordevexCloseToNet>();
            // The hookbait from the scene gets its reference sender and near-net script; gather
            // areas log their work.
            Obj("Gather Areas").Add<DordevexGatherAreas>(g => g.DoLog = true);
        }

        static void Bivvy()
        {
            Obj("Camera Manager").Add<DordevexCameraManager>();
            Camera playerCam = Engine.FindInScene("Player Camera").GetComponent<Camera>();
            // Both cameras register under their own names through DordevexCamera.
            playerCam.gameObject.Add<DordevexCamera>(c => { c.camera = playerCam; c.CameraName = "Player Camera"; });
            GameObject bivvy = Obj("Bivvy");
            bivvy.transform.position = new Vector3(-3f, 4f, -6f);
            // The bivvy camera starts disabled.
            Camera bivvyCam = Obj("Bivvy Camera", bivvy).Add<Camera>(c => c.enabled = false);
            bivvyCam.gameObject.Add<DordevexCamera>(c => { c.camera = bivvyCam; c.CameraName = "Bivvy Camera"; });
            bivvy.Add<DordevexEnterBivvy>();
            // Uses a "Bivvy Button" from the scene when there is one, otherwise makes it.
            GameObject bivvyButton = Engine.FindInScene("Bivvy Button") ?? Obj("Bivvy Button");
            Click(bivvyButton, bivvyButton.Add<DordevexBivvyButton>().OnClick);
            // The head torch is a child of the player camera with its own Light.
            Obj("Head Torch", playerCam.gameObject).Add<DordevexLightSwitch>(l => { l.cam = playerCam; l.light = l.gameObject.Add<Light>(); });
            GameObject torch = Obj("Torch Button");
            // The torch button swaps between its on and off sprites and plays two short blank
            // clicks, all set before OnClick is registered.
            Click(torch, torch.Add<DordevexTorchButton>(t =>
            {
                t.TorchButton = torch.Add<Image>();
                t.TorchOnImage = new Sprite { name = "Torch On" }; t.TorchOffImage = new Sprite { name = "Torch Off" };
                t.audio = torch.Add<AudioSource>(); t.TorchOnClip = Clip("Torch Click On", 0.2f); t.TorchOffClip = Clip("Torch Click Off", 0.2f);
            }).OnClick);
        }
    }
}
