/*
 * Builds the fishing GUI, the gear choice, the pegs, the rods and a PlayMaker FSM named "Peg" that
 * moves play from choosing a peg to fishing to packing away. On-screen buttons reach DordevexInput
 * as SendMessage calls. The gear choice feeds spawnGear, whose "Tackle" pool preloads the prefabs
 * that Rods makes. The FSM waits in "Choosing Peg" (ChoosePeg) for the "GearSetUp" message; then
 * RodsOnPod places the rods and RodControl handles input each frame. "LEAVE PEG" packs the gear
 * away, and FINISHED returns the FSM to choosing a peg.
 */
using System;
using System.Collections.Generic;
using com.ootii.Messages;
using ControlFreak2;
using HutongGames.PlayMaker;
using PathologicalGames;
using Rewired;
using UIWidgets;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Host.Scenes;
using static PlayMakerFSM;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>The venue's tackle: the game GUI with its on-screen controls, the gear choice, pegs, AI anglers, the gear
    /// set on a peg, the tackle set-up panel, the three rods (reel, blank, tip, bomb and bait, lines) and the rod controls,
    /// joined by the FSM "Peg" on "Gear".</summary>
    public static class VenueTackleScene
    {
        /// <summary>An FSM step that runs on entering its state.</summary>
        public class Step : FsmStateAction
        {
            /// <summary>
            /// This is called once each time the state is entered; if it is left null, OnEnter
            /// throws.
            /// </summary>
            public Action run;
            /// <summary>
            /// Finish marks the action as done, so a state whose only action is a Step fires
            /// PlayMaker's FINISHED event. "Packing Away" relies on this to go back to "Choosing
            /// Peg".
            /// </summary>
            public override void OnEnter() { run(); Finish(); }
        }

        /// <summary>The rods' FSM step, each frame: a rod's action uses that rod ("Use_Rod1"); reeling and the drag go to the
        /// rod in use as messages; letting go of the cast throws its bomb with the power meter's power (after "CastRelease"
        /// opens the bail); once the bomb is down the rod goes on the swinger and the bail closes ("GripLine"); a fish being
        /// played switches the input maps and the GUI ("Playing Fish", "Normal").</summary>
        public class RodControl : FsmStateAction
        {
            /// <summary>
            /// Scales the power meter's value into the rig's throw power; for example, a pwrVal of
            /// 50 gives a tempPower of 10.
            /// </summary>
            public float powerScale = 0.2f;
            /// <summary>
            /// Holds the rod last chosen by its button, and cast release acts on this rod. It stays
            /// Rod1 until another rod is chosen.
            /// </summary>
            string rod = "Rod1";
            /// <summary>
            /// Holds the rig of the last released cast until it reports casted false, so the
            /// swinger and "GripLine" step runs once per cast.
            /// </summary>
            endRig thrown;
            /// <summary>
            /// Holds the playing state seen on the previous frame; the input maps and the GUI
            /// switch only when this value changes.
            /// </summary>
            bool fishing;

            static void Send(string message) => MessageDispatcher.SendMessage(message);

            public override void OnUpdate()
            {
                // Rewired player 0 drives all rod input.
                Player p = ReInput.players.GetPlayer(0);
                foreach (string r in new[] { "Rod1", "Rod2", "Rod3" })
                    if (p.GetButtonDown(r))
                    {
                        Send("Use_" + (rod = r));
                        reelAnimationB reel = GameObject.Find(r).GetComponentInChildren<reelAnimationB>();
                        // The reel animation follows reelPhysics.rodInUse as read right after the
                        // "Use_" message is sent.
                        if (GameObject.Find(r).GetComponent<reelPhysics>().rodInUse) reel.RodInUse(); else reel.RodNotInUse();
                    }
                if (p.GetButtonDown("Reel In")) Send("ReelIn");
                if (p.GetButtonUp("Reel In")) Send("ReelInStop");
                if (p.GetButtonDown("Drag Up")) Send("Drag Up");
                if (p.GetButtonDown("Drag Down")) Send("Drag Down");
                // Only the release of the Cast button casts, and only when the current rod's
                // reelPhysics reports it in use. The bomb thrown is the one SpawnTackle spawned at
                // the rod tip.
                if (p.GetButtonUp("Cast") && GameObject.Find(rod).GetComponent<reelPhysics>().rodInUse)
                {
                    thrown = GameObject.Find(rod).GetComponent<SpawnTackle>().spawnedBomb.GetComponent<endRig>();
                    thrown.tempPower = Object.FindObjectOfType<DordevexPowerMeter>().pwrVal * powerScale;
                    Send("CastRelease");
                    thrown.applyForce(null);
                }
                // Once the rig's casted flag is false the bomb is down. thrown is cleared first so
                // that this block does not run again on the next frame.
                if (thrown != null && !thrown.casted)
                {
                    thrown = null;
                    Object.FindObjectOfType<DordevexSwinger>().Rod();
                    Send("GripLine");
                }
                bool playing = Object.FindObjectOfType<DordevexDetectPlayingFish>().PlayingFish;
                // fishing starts false, so nothing switches until a fish is first played. After
                // that, each change sends its message once.
                if (playing == fishing) return;
                fishing = playing;
                DordevexInput input = Object.FindObjectOfType<DordevexInput>();
                if (playing) input.PlayingFish(); else input.NotPlayingFish();
                Send(playing ? "Playing Fish" : "Normal");
            }
        }

        /// <summary>The peg FSM's step before the gear is set up, each frame: by a free peg (AI anglers untag the pegs that
        /// they take) the peg panel shows its number and name, and the "SetUp" action sets the chosen gear up there.</summary>
        public class ChoosePeg : FsmStateAction
        {
            /// <summary>
            /// The pegs stand 4 apart along x, and the distance test is strictly below 2, so at
            /// most one peg can be in reach at a time.
            /// </summary>
            public float reach = 2f;

            public override void OnUpdate()
            {
                Vector3 player = GameObject.Find("Player").transform.position;
                // FindGameObjectsWithTag returns only active objects tagged "Peg", so a peg that
                // an AI angler has untagged is never chosen. Array.Find returns the first peg in
                // reach, or null if none is. For example, with the player at (0, 5, -5), the peg
                // at (0, 4, -5) is 1 away and is chosen.
                GameObject peg = Array.Find(GameObject.FindGameObjectsWithTag("Peg"), p => Vector3.Distance(p.transform.position, player) < reach);
                DordevexGameGui gui = Object.FindObjectOfType<DordevexGameGui>();
                // When no free peg is in reach, the panel hides and the SetUp button does nothing.
                if (peg == null) { gui.HidePegPanel(); return; }
                pegDetails details = peg.GetComponent<pegDetails>();
                gui.ShowPegPanel(details.pegNumber + " - " + details.pegName);
                // SetUp acts on the peg in reach. The FSM leaves this state only when the
                // "GearSetUp" message arrives.
                if (ReInput.players.GetPlayer(0).GetButtonDown("SetUp")) Object.FindObjectOfType<spawnGear>().setUpGear(peg);
            }
        }

        /// <summary>Once the gear is set up the peg panel hides and each rod stands with its set on the rod pod.</summary>
        static void RodsOnPod(DordevexGameGui gui)
        {
            gui.HidePegPanel();
            for (int i = 1; i <= 3; i++)
            {
                // Copies spawned from a prefab carry Unity's "(Clone)" suffix on their names. A
                // rod whose set is not in the scene gets null here and is left where it is.
                GameObject set = GameObject.Find("Rod" + i + " Set(Clone)");
                // TransformPoint places the rod 0.3 above and 0.5 behind the set's origin along
                // the set's own axes. Since the rod also takes the set's rotation, it follows the
                // set however the set is turned.
                if (set != null) GameObject.Find("Rod" + i).transform.SetPositionAndRotation(set.transform.TransformPoint(new Vector3(0f, 0.3f, -0.5f)), set.transform.rotation);
            }
        }

        /// <summary>
        /// Makes a Button and gives it an Image on the same object as its graphic. A null click
        /// adds no listener; the Leave Peg button uses this and is wired once its DordevexLeavePeg
        /// component exists.
        /// </summary>
        static Button Btn(string name, GameObject parent, UnityAction click)
        {
            Button b = Obj(name, parent).Add<Button>(x => x.image = x.gameObject.Add<Image>());
            if (click != null) b.onClick.AddListener(click);
            return b;
        }

        /// <summary>
        /// Creates a ListView whose DataSource is filled with the given strings, in order.
        /// </summary>
        static ListView Items(string name, GameObject parent, params string[] items) => Obj(name, parent).Add<ListView>(l => l.DataSource.AddRange(items));

        public static void Build()
        {
            GameObject gui = Engine.FindInScene("Game GUI");
            Obj("MainPanel", gui);
            GameObject use = Obj("Use Buttons", gui), controls = Obj("Controls", gui), pause = Obj("Pause Menu", gui, false);
            GameObject equip = Obj("Equipment Panel", gui), setup = Obj("Tackle Setup", gui, false), gear = Obj("Gear");

            // The on-screen controls: a click presses a button; Reel and Cast are held, so their toggle holds them until clicked again.
            DordevexInput input = gui.Add<DordevexInput>();
            // Stores the button objects by name so that the later wiring of the GUI, the input and
            // the leave button can pick them out.
            Dictionary<string, GameObject> b = new Dictionary<string, GameObject>();
            string[] names = { "Rod1", "Rod2", "Rod3", "Spod", "Marker", "Baitboat", "ReleaseFish", "DropBait", "Strike", "Net", "SetUp", "Pause", "Camera", "DragUp", "DragDown" };
            for (int i = 0; i < names.Length; i++)
            {
                string n = names[i];
                // The first six names (Rod1 to Baitboat) go on the Use Buttons panel and the rest
                // on Controls. n is declared inside the loop, so each lambda keeps its own name.
                // For example, a click on Strike sends "StrikeButtonDown" to every script on the
                // GUI object, including DordevexInput.
                b[n] = Btn(n + " Button", i < 6 ? use : controls, () => input.SendMessage(n + "ButtonDown")).gameObject;
            }
            foreach (string n in new[] { "Reel", "Cast" })
                b[n] = Obj(n + " Button", controls).Add<Toggle>(t => { t.isOn = false; t.onValueChanged.AddListener(on => input.SendMessage(n + (on ? "ButtonDown" : "ButtonUp"))); }).gameObject;
            // The drop-bait button starts hidden and is handed to DordevexInput below as
            // dropBaitbutton.
            b["DropBait"].SetActive(false);
            TouchJoystick rodStick = Obj("Rod Stick", controls).Add<TouchJoystick>();
            input.LeftJoystick = Obj("Left Stick", controls).Add<ETCJoystick>();
            input.RightJoystick = Obj("Right Stick", controls).Add<ETCJoystick>();
            input.CFLeftJoystick = Obj("Move Stick", controls).Add<TouchJoystick>();
            // The same rod stick serves as DordevexInput's CF right joystick and as the GUI's
            // RodJoystick.
            input.CFRightJoystick = rodStick;
            input.CFLookJoystick = Obj("Look Stick", controls).Add<TouchJoystick>();
            input.controlObjects = new[] { controls, b["Cast"], b["SetUp"] };
            input.dropBaitbutton = b["DropBait"];
            input.PlayingFishControlObjects = new GameObject[0];
            // Cast and SetUp appear both among the control objects and among the controls hidden
            // while a fish is being played.
            input.ControlsToHideWhenPlayingFish = new[] { b["Cast"], b["SetUp"] };
            gui.Add<DordevexDetectPlayingFish>();

            // Gear choice: only what is bought shows; each group is one choice.
            Toggle T(string n, bool on) => Obj(n + " Toggle", equip).Add<Toggle>(t => t.isOn = on);
            // Turning one toggle of a group on turns the others off, and their off events do
            // nothing; for example, choosing Atom clears No Boat and MicroDog. Nothing stops a
            // toggle from being turned off, so a group can end up with none on.
            void Group(params Toggle[] g) { foreach (Toggle t in g) t.onValueChanged.AddListener(on => { if (on) foreach (Toggle o in g) if (o != t) o.isOn = false; }); }
            DordevexEquipmentSelection sel = gear.Add<DordevexEquipmentSelection>(e =>
            {
                // Float Rod, Rod2, Rod3, Spod and Marker are independent toggles, and Rod2 and
                // Rod3 start chosen.
                e.FloatRodToggle = T("Float Rod", false); e.Rod2Toggle = T("Rod2", true); e.Rod3Toggle = T("Rod3", true); e.SpodToggle = T("Spod", false); e.MarkerToggle = T("Marker", false);
                // Each assignment yields the toggle, so the same toggle is both stored on the
                // selection and grouped. In every group, the first toggle starts on.
                Group(e.BaitBoatNoneToggle = T("No Boat", true), e.AtomBaitBoatToggle = T("Atom", false), e.MicroDogBaitBoatToggle = T("MicroDog", false));
                Group(e.BivvyNoneToggle = T("No Bivvy", true), e.CompactBivvyToggle = T("Compact", false), e.StashTitanBivvyToggle = T("Titan", false),
                    e.SoxSuperBrollyToggle = T("SuperBrolly", false), e.ArmorBivvyToggle = T("Armor", false));
                Group(e.SoxMicroToggle = T("Micro", true), e.DelsimToggle = T("Delsim", false), e.SattsToggle = T("Satts", false));
                Group(e.MatToggle = T("Mat", true), e.CradleToggle = T("Cradle", false));
            });
            // The button first runs ProcessToggleData and then hides the panel, because UnityEvent
            // runs added listeners in the order they were added.
            Btn("Equipment OK", equip, sel.ProcessToggleData).onClick.AddListener(() => equip.SetActive(false));

            GameObject pegPanel = Obj("Peg Panel", gui, false);
            GameObject leave = Btn("Leave Peg Button", pause, null).gameObject;
            DordevexGameGui gameGui = gui.Add<DordevexGameGui>(g =>
            {
                g.Rod1Button = b["Rod1"]; g.Rod2Button = b["Rod2"]; g.Rod3Button = b["Rod3"]; g.SpodButton = b["Spod"]; g.MarkerButton = b["Marker"]; g.BaitBoatButton = b["Baitboat"];
                g.BivvyButton = Obj("Bivvy Button", use); g.UseButtonsPanel = use; g.PegPanel = pegPanel; g.PegLabel = Obj("Peg Label", pegPanel).Add<Text>();
                g.PauseMenu = pause; g.EquipmentPanel = equip; g.LeavePegButton = leave; g.RodJoystick = rodStick.gameObject;
            });
            Obj("Session Details").Add<DordevexSessionDetails>(s => { s.SessionText = Obj("Session Text", pause).Add<Text>(); s.PausePanel = pause; s.Label = Obj("Session Log", pause).Add<Text>(); });
            GameObject drag = Obj("Drag Control", gui);
            drag.Add<DordevexDragControl>(d => { d.NumberText = Obj("Drag Number", drag).Add<Text>(); d.audioSource = drag.Add<AudioSource>(); d.ReelDragSound = Clip("Drag Click", 0.1f); });

            // Pegs along the bank; the player starts on one, AI anglers take some of the others.
            Transform[] pegs = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                pegs[i] = Engine.FindInScene("Peg No. " + (i + 1)).transform;
                // x = 4i - 4 puts the pegs at -4, 0 and 4, 4 apart, at y 4 (the bank's top) and z
                // -5.
                pegs[i].position = new Vector3(4f * i - 4f, 4f, -5f);
                // The "Peg" tag is what ChoosePeg searches for.
                pegs[i].gameObject.tag = "Peg";
            }
            Obj("Player Start").Add<DordevexPlayerRandom>(p => { p.Player = Engine.FindInScene("Player"); p.SpawnPoints = pegs; });
            Obj("AI Anglers").Add<DordevexAiAnglers>(a => { a.BivvyObjects = new[] { Engine.MakePrefab(Obj("AI Bivvy")) }; a.DividePegsBy = 1; });

            // Rods fills sets before the tackle pool preloads them below.
            Rods(setup, out GameObject[] sets);
            GameObject Prefab(string n, Action<GameObject> build) { GameObject go = Obj(n); build(go); return Engine.MakePrefab(go); }
            GameObject pod = Prefab("Pod", p => p.Add<DordevexRodPodPos>(r =>
            {
                for (int i = 1; i <= 3; i++)
                {
                    GameObject bobbin = Obj("Bobbin " + i, p), alarm = Obj("Alarm " + i, p);
                    // The bobbins and alarms sit at local x -1, 0 and 1 for rods 1 to 3.
                    bobbin.transform.localPosition = new Vector3(i - 2f, 0.3f, 0f);
                    alarm.transform.localPosition = new Vector3(i - 2f, 0.8f, 0.5f);
                    // The member names passed to Set are built from the index, such as
                    // "Rod1BobbinGameObject" and "Rod3AlarmGameObject".
                    Set(r, "Rod" + i + "BobbinGameObject", bobbin);
                    Set(r, "Rod" + i + "AlarmGameObject", alarm);
                }
            }));
            GameObject care = Prefab("Carp Care", c => c.Add<DordevexCarpCare>(x => { x.MatGameObject = Obj("Mat", c, false); x.CradleGameObject = Obj("Cradle", c, false); }));
            GameObject bivvy = Prefab("Bivvy", c => c.Add<DordevexBivvy>(x =>
            {
                x.CompactGameObject = Obj("Compact", c, false); x.TitanGameObject = Obj("Titan", c, false); x.SuperBrolly = Obj("SuperBrolly", c, false); x.ArmorGameObject = Obj("Armor", c, false);
            }));
            GameObject boat = Prefab("Baitboat", c => c.Add<DordevexBaitBoatSelection>(x => { x.AtomGameObject = Obj("Atom Boat", c); x.MicroSimGameObject = Obj("MicroDog Boat", c); }));
            GameObject floatRod = Engine.MakePrefab(Obj("Float Rod"));
            DordevexTackleItem Item(string n, GameObject prefab, Vector3 offset, bool spawn = true) => new DordevexTackleItem { Name = n, Prefab = prefab, Offset = offset, SpawnItem = spawn };

            // The scene essentials hold the tackle pool, which preloads the gear.
            GameObject essentials = Obj("Essentials");
            // The pool named "Tackle" preloads the three rod sets and five other prefabs, and
            // spawnGear's poolName below must match it.
            Obj("Tackle Pool", essentials).Add<SpawnPool>(p => { p.poolName = "Tackle"; p.preload = Array.ConvertAll(new[] { sets[0], sets[1], sets[2], pod, care, bivvy, boat, floatRod }, g => g.transform); });
            Obj("Scene Essentials").Add<DordevexSpawnSceneEssentials>(s => s.EssentialsPrefab = Engine.MakePrefab(essentials));
            if (Engine.FindInScene("Underwater Camera") == null) Obj("Underwater Camera").transform.position = new Vector3(-20f, -2f, 40f);
            gear.Add<spawnGear>(g =>
            {
                g.poolName = "Tackle";
                g.SetupPanel = setup;
                // Rod1, Rod2 and Rod3 are offset to x -1, 0 and 1 in front of the peg, the same
                // spacing as the pod's bobbins. Float Rod, Rod2 and Rod3 are given SpawnItem
                // false.
                g.TackleItems = new[] { Item("Rod1", sets[0], new Vector3(-1f, 0f, 1f)), Item("Float Rod", floatRod, new Vector3(-1f, 0f, 1f), false), Item("Rod2", sets[1], new Vector3(0f, 0f, 1f), false),
                    Item("Rod3", sets[2], new Vector3(1f, 0f, 1f), false), Item("Baitboat", boat, new Vector3(2f, 0f, 0f)), Item("Bivvy", bivvy, new Vector3(0f, 0f, -3f)) };
                g.essentialObjects = new[] { pod, care };
                // These positions pair by index with essentialObjects: the pod goes at (0, 0, 1)
                // and the carp care at (2, 0, -2).
                g.essentialPositions = new[] { new Vector3(0f, 0f, 1f), new Vector3(2f, 0f, -2f) };
                // Two zero vectors, one per essential object, so both spawn unrotated; the three
                // essential arrays keep the same length.
                g.essentialRotationEulas = new Vector3[2];
                g.UnderwaterObjects = new[] { new DordevexSpawnableItem { Item = Engine.MakePrefab(Obj("Weed Clump")), MinMaxSize = new Vector2(0.5f, 1f), NumberToSpawn = 3 } };
                g.TerrainLayer = 1;
            });
            PlayMakerFSM fsm = gear.Add<PlayMakerFSM>(f => f.FsmName = "Peg");
            // "Choosing Peg" runs ChoosePeg each frame and leaves on the "GearSetUp" message.
            // "Fishing" places the rods on the pod once and then runs RodControl. "LEAVE PEG"
            // leads to "Packing Away", which packs the gear, shows the equipment panel and, once
            // its step finishes, returns on FINISHED to "Choosing Peg".
            fsm.AddState("Choosing Peg", Make<ChoosePeg>(), Make<VenueFishScene.OnMessage>(m => { m.message = "GearSetUp"; m.owner = fsm; }))
               .AddState("Fishing", Make<Step>(s => s.run = () => RodsOnPod(gameGui)), Make<RodControl>())
               .AddState("Packing Away", Make<Step>(s => s.run = () => { gear.GetComponent<spawnGear>().packAwayGear(); equip.SetActive(true); }))
               .AddTransition("Choosing Peg", "GearSetUp", "Fishing").AddTransition("Fishing", "LEAVE PEG", "Packing Away").AddTransition("Packing Away", "FINISHED", "Choosing Peg");
            // The leave component is given the FSM and the event name that the "Fishing"
            // transition expects, "LEAVE PEG".
            leave.Add<DordevexLeavePeg>(l => { l.Fsm = fsm; l.EventName = "LEAVE PEG"; l.PauseMenu = pause; l.LeavePegButton = leave; });
            // Btn made this button without a listener, so the click is wired here, after the
            // component exists.
            leave.GetComponent<Button>().onClick.AddListener(leave.GetComponent<DordevexLeavePeg>().Clicked);

            // Rod control by the rod stick or by tilting the device; the test rods follow the look axes and the right stick.
            GameObject holder = Obj("Rod Holder");
            holder.Add<rodJoystickControl>();
            holder.Add<rodTiltScript>();
            Obj("Test Rod").Add<DordevexTestRod>();
            Obj("Tilt Rod").Add<TestTilt>(t => t.rightJoystick = input.RightJoystick);
            Engine.FindInScene("Power Bar").Add<tweenPowerValue>();
        }

        /// <summary>The rods Rod1..Rod3 get a reel, a blank of two bones with the tip, their bait holder ("rod1Bait"), a bomb
        /// (with its bait) spawned at the tip, and their line; each has its set on the rod pod (alarm, LED, bobbin, line);
        /// the tackle set-up panel sends bait and rig to them.</summary>
        static void Rods(GameObject setup, out GameObject[] sets)
        {
            // The splash and distance-label prefabs are shared, so every rod's bait and bomb refer
            // to the same ones.
            GameObject splash = Engine.MakePrefab(Obj("Splash")), label = Engine.MakePrefab(Obj("Distance Label"));
            label.Add<Text>();
            GameObject lead = Engine.MakePrefab(Obj("Lead"));
            // The lead is what castBomb is given to throw, taken from the pool "Other".
            lead.Add<Rigidbody>();
            lead.Add<SphereCollider>(c => c.radius = 0.05f);
            lead.Add<UnderwaterDrag>();
            // Made as a child of Player and pitched -35 degrees about x.
            Obj("Rod Root", Engine.FindInScene("Player")).transform.localRotation = Quaternion.Euler(-35f, 0f, 0f);
            GameObject start = Obj("Line Start Body"), handle = Obj("Line Handle Body");
            start.Add<Rigidbody>(r => r.isKinematic = true);
            start.Add<SpringJoint>(s => s.maxDistance = 0.5f);
            handle.Add<Rigidbody>(r => r.useGravity = false);
            handle.Add<ConfigurableJoint>();
            // The line's start body and handle are registered under these fixed resource names.
            Engine.RegisterResource("FishingLineStartPoint", Engine.MakePrefab(start));
            Engine.RegisterResource("FishingLineStartHandle", Engine.MakePrefab(handle));
            Obj("Fishing Line").Add<FishingLineRenderer>();
            Material line = new Material { name = "Line" };
            // The LED colours in the order of the menu's alarm colours (DordevexAlarmColour.AlarmColours).
            Color[] leds = { Color.red, Color.white, new Color(0f, 0f, 1f), new Color(0.4f, 0.8f, 1f), Color.green, new Color(0.5f, 0f, 1f), new Color(1f, 0.4f, 0.7f), Color.yellow, new Color(1f, 0.5f, 0f) };
            sets = new GameObject[3];
            for (int i = 1; i <= 3; i++)
            {
                string n = "Rod" + i;
                GameObject rod = Engine.FindInScene(n), butt = Obj(n + " Butt", rod), top = Obj(n + " Top", butt), tip = Obj(n + " Tip", top), reel = Obj(n + " Reel", rod);
                // x = -1 - i puts Rod1, Rod2 and Rod3 at x -2, -3 and -4, at y 4.5 above the bank.
                rod.transform.position = new Vector3(-1f - i, 4.5f, -1f);
                // top is offset from butt, and tip from top, by (0, 0.5, 1) each, so unrotated the
                // tip is (0, 1, 2) from the butt.
                top.transform.localPosition = tip.transform.localPosition = new Vector3(0f, 0.5f, 1f);
                // A kinematic body on the tip is not moved by physics.
                tip.Add<Rigidbody>(r => r.isKinematic = true);
                Obj("rod" + i + "Bait", rod).Add<baitData>();
                // The bend curve runs from 0.3 at time 0 to 1 at time 1.
                FishingRod bend = butt.Add<FishingRod>(f => { f.bones = new[] { butt.transform, top.transform }; f.boneForwardAxis = Vector3.forward; f.bendCurve = new AnimationCurve(new Keyframe(0f, 0.3f), new Keyframe(1f, 1f)); });
                butt.Add<Animation>();
                butt.Add<rod_bendB>();
                reelAnimationB anim = reel.Add<reelAnimationB>(a =>
                {
                    // i - 1 maps Rod1 to Rod3 onto rodType values 0, 1 and 2, here and in endRig,
                    // SpawnTackle, reelPhysics and drawRodLine. The first three members of each of
                    // these enums must therefore be in rod order.
                    a.rodTypeUsed = (reelAnimationB.rodType)(i - 1);
                    a.reelHandle = Obj("Handle", reel); a.reelSpool = Obj("Spool", reel); a.reelBail = Obj("Bail", reel); a.reelBarrel = Obj("Barrel", reel);
                    a.openVector = new Vector3(0f, -0.3f, 0f); a.closedVector = new Vector3(0f, 0.3f, 0f);
                });

                GameObject bait = Obj(n + " Hookbait"), bomb = Obj(n + " Bomb");
                bait.Add<Rigidbody>(r => r.mass = 0.05f);
                bait.Add<SphereCollider>(c => c.radius = 0.01f);
                bait.Add<SpringJoint>();
                bait.Add<baitData>();
                bait.Add<LineRenderer>(l => l.positionCount = 2);
                bait.Add<DordevexProjectileSplash>(s => s.splash = splash);
                // Only Rod1 gets the line test script: on its bait with m_isStartPoint set to
                // false, and on its tip.
                if (i == 1) Set(bait.Add<FishingLineTestScript>(), "m_isStartPoint", false);
                if (i == 1) tip.Add<FishingLineTestScript>();
                bomb.Add<Rigidbody>();
                bomb.Add<SphereCollider>(c => c.radius = 0.05f);
                bomb.Add<UnderwaterDrag>();
                // The bait object is turned into a prefab for the rig, and the bomb itself becomes
                // SpawnTackle's prefab below.
                endRig rig = bomb.Add<endRig>(r => { r.rodTypeUsed = (endRig.rodType)(i - 1); r.baitObject = Engine.MakePrefab(bait); r.TextToSpawn = label; });
                bomb.Add<surfaceSplash>(s => { s.splash = splash; s.endRigScript = rig; });

                // RodControl reads this component's spawnedBomb when a cast is released.
                rod.Add<SpawnTackle>(s => { s.rodTypeUsed = (SpawnTackle.rodType)(i - 1); s.rodTip = tip; s.bombObject = Engine.MakePrefab(bomb); s.SpawnOnStart = true; });
                rod.Add<lineClip>();
                rod.Add<LineRenderer>(l => l.positionCount = 2);
                AudioSource sound = reel.GetComponent<AudioSource>();
                rod.Add<reelPhysics>(r =>
                {
                    r.rodTypeUsed = (reelPhysics.rodType)(i - 1); r.reelAnimScript = anim; r.rodBendScript = bend; r.rodDetailsScript = rod.GetComponent<rodDetails>(); r.rodTip = tip;
                    // One AudioSource from the reel serves the drag, reel-in and drag-adjust
                    // sounds.
                    r.LinePoints = new[] { reel.transform, tip.transform }; r.dragSoundSource = r.reelInSource = r.DragAdjustSource = sound;
                });
                rod.Add<DordevexSimpleRodReel>(r => { r.ClutchSetSound = Clip("Clutch Click", 0.1f); r.LineSnapSound = Clip("Snap", 0.5f); });
                // castBomb is given the plain lead, not the rod's bomb, and the pool "Other" that
                // VenueScene makes.
                rod.Add<castBomb>(c => { c.rodTip = tip; c.bombObject = lead; c.poolName = "Other"; });
                rod.Add<DordevexDetectUse>();

                // Its set on the rod pod: the chosen alarm with the LED in the saved colour, the bobbin, the sound, the line.
                GameObject set = sets[i - 1] = Obj(n + " Set"), led = Obj("LED", set), bobbin = Obj("Bobbin", set);
                bobbin.Add<MeshRenderer>(r => r.sharedMaterial = new Material { name = "Bobbin" });
                // The preference name differs per rod ("Alarm 1 Colour" to "Alarm 3 Colour"),
                // while the alarm sound name below is the same for all three.
                set.Add<setLedColour>(s => { s.playprefsName = "Alarm " + i + " Colour"; s.ledColours = leds; s.lightObject = led.Add<ProFlare>(); s.BobbinGameObject = bobbin; });
                set.Add<AudioSource>();
                set.Add<LineRenderer>();
                set.Add<DordevexAlarmSound>(s => s.PlayerPrefsName = "Alarm Sounds");
                set.Add<DordevexAlarm>(a =>
                {
                    // Each alarm object also serves as its own light position; only Satts is
                    // raised, by 0.2.
                    a.MicroGameObject = a.MicroLightPos = Obj("Micro", set); a.DelsimGameObject = a.DelsimLightPos = Obj("Delsim", set); a.SattsGameObject = a.SaatsLightPos = Obj("Satts", set);
                    a.SattsGameObject.transform.localPosition = new Vector3(0f, 0.2f, 0f);
                    a.Light = led;
                });
                set.Add<drawRodLine>(d =>
                {
                    d.rod = (drawRodLine.RodType)(i - 1); d.UsesRodPod = true; d.lineMaterial = line;
                    // The line runs from the rod tip to the set's Line End, and the cached list
                    // starts empty.
                    d.LinePoints = new List<Transform> { tip.transform, Obj("Line End", set).transform }; d.CachedLinePoints = new List<Transform>();
                });
                Engine.MakePrefab(set);
            }

            // The tackle set-up: a tab and a panel per rod (bait and rig lists, send), the float rod's bait and depth.
            DordevexTackleSetup t = setup.Add<DordevexTackleSetup>();
            string[] baits = { "Boilie", "Pop-up", "Tiger Nut" }, rigs = { "Hair Rig", "Zig Rig", "Chod Rig" };
            GameObject floats = Obj("Float Rod Panel", setup, false);
            t.FloatRodPanel = floats;
            t.FloatRodBaitListView = Items("Float Baits", floats, "Maggots", "Sweetcorn");
            t.FloatDepthText = Obj("Float Depth Text", floats).Add<Text>();
            // The depth runs from 0.3 to 3, and each change is passed to ShowDepth.
            t.FloatDepthSlider = Obj("Float Depth Slider", floats).Add<Slider>(s => { s.minValue = 0.3f; s.maxValue = 3f; s.onValueChanged.AddListener(t.ShowDepth); });
            Btn("Send Float", floats, () => t.UseSetup(1));
            for (int i = 1; i <= 5; i++)
            {
                // k copies i because a for loop's variable is shared by all its closures. Without
                // k, every tab and send button would call with 6, the final value of i.
                int k = i;
                // Indices 1 to 5 name Rod1, Rod2, Rod3, Spod and Boat. The member names given to
                // Set, such as "SpodPanel" or "Rod2BaitListView", are built from these.
                string n = i <= 3 ? "Rod" + i : i == 4 ? "Spod" : "Boat";
                GameObject panel = Obj(n + " Panel", setup, false);
                Set(t, n + "Panel", panel);
                Set(t, n + "Button", Btn(n + " Tab", setup, () => t.SwitchPanel(k)).gameObject);
                // Spod and Boat get only a panel and a tab, with no lists and no send button.
                if (i > 3) continue;
                Set(t, n + "BaitListView", Items(n + " Baits", panel, baits));
                Set(t, n + "RigListView", Items(n + " Rigs", panel, rigs));
                Btn("Send " + n, panel, () => t.UseSetup(k));
            }
            Btn("Exit Setup", setup, t.ExitButton);
        }
    }
}
