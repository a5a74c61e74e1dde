/*
 * Builds the venue in code in three passes that Build runs in order: sky, weather, scenery, water,
 * fog and ambience first; then the marker rig, fish finder and waggler; then the passing angler,
 * photo button, swinger, power meter, player and look slider. Each pass creates its objects and
 * links them through the lambdas passed to Add, so any object a component refers to is created
 * first. At run time the marker bomb's FSM reaches MarkerDepth, which finds by type the
 * DordevexMarkerInfo built in the same pass.
 */
using DynamicFogAndMist;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using static Host.Scenes;

namespace Host
{
    /// <summary>The venue's world: sky, weather and its display, seasonal trees, materials and lilies, water, fog and
    /// ambience; the marker rod's bomb and float, the fish finder, a float; the AI angler's voice, the photo button,
    /// the swinger, the power meter and the look sensitivity slider.</summary>
    public static class VenueWorldScene
    {
        public static void Build()
        {
            Weather();
            Marker();
            Extras();
        }

        /// <summary>
        /// Reads the arguments as time/value pairs and makes one keyframe per pair; integer
        /// division drops a trailing unpaired value. Example: Curve(0f, 0f, 20f, 2f) gives the keys
        /// (0, 0) and (20, 2), while Curve(1f, 2f, 3f) gives only (1, 2).
        /// </summary>
        static AnimationCurve Curve(params float[] timeValue)
        {
            Keyframe[] keys = new Keyframe[timeValue.Length / 2];
            for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(timeValue[2 * i], timeValue[2 * i + 1]);
            return new AnimationCurve(keys);
        }

        static Material Mat(string name) => new Material { name = name };

        static void Weather()
        {
            GameObject sky = Obj("Sky");
            sky.Add<TOD_Sky>(s => { s.World.Latitude = 51.5f; s.World.Longitude = -0.1f; });
            sky.Add<TOD_Time>(t => { t.UseDeviceDate = true; t.UseDeviceTime = true; });
            sky.Add<TOD_WeatherManager>();
            sky.Add<TOD_Animation>();
            sky.Add<DordevexRandomWeather>(w =>
            {
                w.DoLog = true;
                w.OpenWeatherMapAppId = "local-weather-key";
                // Two keys: 0 at time 0 rising to 2 at time 20.
                w.WindZoneCurve = Curve(0f, 0f, 20f, 2f);
                // Monthly average highs and lows (°F).
                w.AveragesHigh = Curve(1f, 45f, 7f, 72f, 12f, 46f);
                // Three keys matching the highs above: 36 at 1, 57 at 7 and 38 at 12.
                w.AveragesLow = Curve(1f, 36f, 7f, 57f, 12f, 38f);
                // Six time/value pairs, so six keys whose values run from -8 to 4.
                w.TimeDifferences = Curve(0f, -6f, 180f, -8f, 240f, -7f, 840f, 4f, 960f, 3f, 1440f, -6f);
            });

            GameObject display = Obj("Weather Display");
            string[] icons = { "Overcast", "Cloudy", "Part Cloud", "Rain", "Snow", "Sun", "Wind", "Wind Rain", "Storm", "Live" };
            GameObject[] icon = new GameObject[icons.Length];
            // The icons are created in the order of the names array, and the display fields below
            // pick them by index: icon[0] is "Overcast Icon" and icon[9] is "Live Icon".
            // Reordering the names without changing those indices hands each field a different
            // object.
            for (int i = 0; i < icons.Length; i++) icon[i] = Obj(icons[i] + " Icon", display, false);
            display.Add<DordevexWeatherDisplay>(d =>
            {
                d.TemperatureText = Obj("Temperature Text", display).Add<Text>();
                d.TimeText = Obj("Time Text", display).Add<Text>();
                d.DateText = Obj("Date Text", display).Add<Text>();
                d.OvercastImage = icon[0]; d.CloudyImage = icon[1]; d.PartCloudImage = icon[2]; d.RainImage = icon[3]; d.SnowImage = icon[4];
                d.SunImage = icon[5]; d.WindImage = icon[6]; d.WindRainImage = icon[7]; d.StormImage = icon[8]; d.LiveIcon = icon[9];
            });
            Obj("Weather Particles").Add<DordevexSendWeatherParticles>(p =>
            {
                // These three objects have no parent and, like the icons, are created with false
                // as the third argument.
                p.RainGameObject = Obj("Rain", null, false);
                p.SnowGameObject = Obj("Snow", null, false);
                p.WetLensEffect = Obj("Wet Lens", null, false);
            });

            GameObject tree = Obj("Willow");
            tree.Add<DordevexSeasonalTree>(t =>
            {
                t.SpringTree = Obj("Willow Spring", tree, false);
                // The summer tree is the only one of the four built without the false argument.
                t.SummerTree = Obj("Willow Summer", tree);
                t.FallTree = Obj("Willow Autumn", tree, false);
                t.WinterTree = Obj("Willow Winter", tree, false);
            });
            Material summer = Mat("Grass Summer"), winter = Mat("Grass Winter");
            GameObject grass = Obj("Grass");
            // The grass renderer starts on the summer material; the seasonal component is given
            // only the winter one.
            grass.Add<MeshRenderer>(r => r.sharedMaterial = summer);
            grass.Add<DordevexSeasonalMaterial>(m => m.WinterMaterial = winter);
            Obj("Lily").Add<DordevexSeasonalLilly>();
            GameObject reeds = Obj("Reeds");
            reeds.Add<MeshRenderer>(r => r.sharedMaterial = Mat("Reeds"));
            reeds.Add<DordevexMaterialQuality>(q =>
            {
                // GetComponent relies on the MeshRenderer added two lines above; if that line
                // moved below this one, the array would hold no renderer.
                q.ObjectsToSwapMaterials = new[] { reeds.GetComponent<MeshRenderer>() };
                q.LowMaterial = Mat("Reeds Low"); q.MedMaterial = Mat("Reeds Medium"); q.HighMaterial = Mat("Reeds High");
                q.WinterMaterial = Mat("Reeds Winter"); q.LowWinterMaterial = Mat("Reeds Low Winter");
            });

            // The probe is made before the water so the water quality component can be handed it
            // in _ReflectionProbe.
            GameObject probe = Obj("Reflection Probe", null, false);
            probe.Add<ReflectionProbe>();
            probe.Add<DordevexReflectionProbe>();
            GameObject water = Obj("Water");
            water.Add<MeshRenderer>();
            water.Add<DordevexWaterQuality>(q =>
            {
                q.LowQualityMaterial = Mat("Water Low"); q.HighQualityMaterial = Mat("Water High");
                q.LowWaterTint = new Color(0.2f, 0.3f, 0.2f); q.HighWaterTint = new Color(0.1f, 0.25f, 0.2f);
                q._ReflectionProbe = probe;
            });
            // Reflection uses a cubemap and renders into a new render texture.
            water.Add<DordevexWaterReflection>(r => { r.UseCubemap = true; r.targetTexture = new RenderTexture(); });

            GameObject fog = Obj("Fog");
            fog.Add<DynamicFog>();
            fog.Add<DordevexSetFogColour>();

            GameObject ambience = Obj("Ambience");
            // Both looping sources are built before the manager so it receives them; day plays at
            // 0.8 volume, night at 0.6.
            AudioSource day = Obj("Day Sounds", ambience).Add<AudioSource>(a => { a.clip = Clip("Birds", 30f); a.loop = true; a.volume = 0.8f; });
            AudioSource night = Obj("Night Sounds", ambience).Add<AudioSource>(a => { a.clip = Clip("Owls", 30f); a.loop = true; a.volume = 0.6f; });
            ambience.Add<DordevexAmbienceManager>(m => { m.DayAudioSource = day; m.NightAudioSource = night; });
            // The mute component is given its own new mixer.
            ambience.Add<DordevexMuteAmbience>(m => m.AmbienceMixer = new AudioMixer());
        }

        /// <summary>Measures how deep the marker lies and puts it on the marker float's text and the info label: the
        /// marker FSM's step on "Hit Bottom".</summary>
        public class MarkerDepth : FsmStateAction
        {
            /// <summary>
            /// marker is the bomb whose height gives the depth; markerFloat carries the
            /// DordevexMarkerFloat that shows it.
            /// </summary>
            public GameObject marker, markerFloat;

            public override void OnEnter()
            {
                // Negating the height makes points below y 0 read as positive depths: a bomb
                // resting at y -3.2 gives 3.2. The same number goes to both the info label and the
                // float.
                float depth = -marker.transform.position.y;
                Object.FindObjectOfType<DordevexMarkerInfo>().Depth = depth;
                DordevexMarkerFloat f = markerFloat.GetComponent<DordevexMarkerFloat>();
                f.Depth = depth;
                f.DisplayText(markerFloat);
                // Finish tells PlayMaker the action is done, so the state is not left waiting on
                // it.
                Finish();
            }
        }

        static void Marker()
        {
            // This is the one DordevexMarkerInfo that MarkerDepth finds by type when the bomb
            // reaches the bottom; its label is a Text on a separate object.
            Obj("Marker Info").Add<DordevexMarkerInfo>(m => m.label = Obj("Marker Label").Add<Text>());
            GameObject markerFloat = Obj("Marker Float");
            markerFloat.Add<DordevexMarkerFloat>();
            GameObject bomb = Obj("Marker Bomb", null, false);
            // The bomb starts at (0, 6, 25), over the same x and z as the sonar set up below.
            bomb.transform.position = new Vector3(0f, 6f, 25f);
            bomb.Add<Rigidbody>();
            bomb.Add<SphereCollider>(c => c.radius = 0.05f);
            bomb.Add<DordevexProjectileSplash>(p => p.splash = Engine.MakePrefab(Obj("Marker Splash")));
            PlayMakerFSM fsm = bomb.Add<PlayMakerFSM>();
            fsm.FsmName = "Marker";
            // "Sinking" is added first, then "On Bottom" holding a MarkerDepth bound to this bomb
            // and float. The "Hit Bottom" event moves Sinking to On Bottom, and entering that
            // state runs the depth step.
            fsm.AddState("Sinking").AddState("On Bottom", PlayMakerFSM.Make<MarkerDepth>(a => { a.marker = bomb; a.markerFloat = markerFloat; }))
               .AddTransition("Sinking", "Hit Bottom", "On Bottom");
            // DordevexMarker is given the same FSM, so it works on the states built above.
            bomb.Add<DordevexMarker>(m => { m.DoLog = true; m.FSM = fsm; m.MarkerFloatGameObject = markerFloat; });

            GameObject weed = Obj("Weed Bed");
            // "Weed Area" is the default WeedTag of DordevexVirtualFishAI, so that script counts
            // this bed among its weed areas when it gathers them by tag.
            weed.tag = "Weed Area";
            weed.transform.position = new Vector3(10f, -2.5f, 25f);
            // A 6 by 1 by 6 trigger centred at (10, -2.5, 25) spans x 7 to 13, y -3 to -2 and z 22
            // to 28.
            weed.Add<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(6f, 1f, 6f); });

            GameObject finder = Obj("Fish Finder Screen", null, false);
            // The toggle lives on its own object and holds only a reference to the screen, which
            // stays a separate object.
            Obj("Fish Finder").Add<DordevexShowHideFishFinder>(s => s.FishFinderGameObject = finder);
            finder.Add<DordevexFishFinderReceiver>(r =>
            {
                // The depth label and both graph series are children of the screen.
                r.DepthLabel = Obj("Depth Label", finder).Add<Text>();
                r.DepthSeries = Obj("Depth Series", finder).Add<WMG_Series>();
                r.AreaSeries = Obj("Area Series", finder).Add<WMG_Series>();
            });
            GameObject sonar = Obj("Sonar");
            sonar.transform.position = new Vector3(0f, 0f, 25f);
            sonar.Add<DordevexFishFinderSonar>(s => { s.LakebedLayer = 1; s.OtherLayers = 1; });

            // The float depth is set to 1.5.
            Obj("Float Depth").Add<DordevexFloatDepth>(d => d.FloatDepth = 1.5f);
            GameObject waggler = Obj("Waggler", null, false);
            waggler.transform.position = new Vector3(-3f, 3f, 15f);
            waggler.layer = 2;
            waggler.Add<Rigidbody>();
            waggler.Add<SphereCollider>(c => c.radius = 0.05f);
            // The model and the bait are both children of the waggler, so they follow its
            // Rigidbody.
            GameObject model = Obj("Waggler Model", waggler);
            waggler.Add<DordevexBasicFloat>(f =>
            {
                f.floatModel = model;
                f.BaitGameObject = Obj("Waggler Bait", waggler);
                f.floatEndPosition = new Vector3(0f, 0.1f, 0f);
                f.MoveDistance = new Vector3(0.05f, 0.05f, 0.05f);
                f.floatSpeed = 2f;
                f.LakebedLayer = 1;
            });
        }

        static void Extras()
        {
            GameObject angler = Obj("AI Angler");
            angler.Add<AudioSource>();
            // Local helper that makes a pair of clips named "<name> 1" and "<name> 2" for each
            // clip set of the voice actor.
            AudioClip[] Clips(string name) => new[] { Clip(name + " 1", 2f), Clip(name + " 2", 2f) };
            angler.Add<DordevexAIVoice>(v =>
            {
                // A single voice actor carries every clip set and uses final warnings.
                v.Actors = new[] { new DordevexVoiceActor { Name = "Dave", Volume = 0.9f, UseFinalWarnings = true, MorningClips = Clips("Morning"), AfternoonClips = Clips("Afternoon"),
                    EveningClips = Clips("Evening"), GreetingClips = Clips("Greeting"), WarningClips = Clips("Warning"), FinalWarningClips = Clips("Final Warning") } };
                // Each odds array has two weights: front and rear put all of it on index 1, and
                // the random greeting puts all of it on index 0.
                v.FrontOdds = new[] { 0f, 1f };
                v.RearOdds = new[] { 0f, 1f };
                v.RandomGreetingOdds = new[] { 1f, 0f };
                v.TimesToWarn = 2;
            });
            // Unity needs a Rigidbody on one side of a contact for trigger events; making it
            // kinematic with no gravity keeps the angler where it is placed.
            angler.Add<SphereCollider>(c => { c.isTrigger = true; c.radius = 0.5f; });
            angler.Add<Rigidbody>(r => { r.isKinematic = true; r.useGravity = false; });
            angler.transform.position = new Vector3(20f, 5f, -5f);
            // The areas in front of and behind the player's swim that an angler walking by passes through.
            foreach (string side in new[] { "Front Trigger", "Rear Trigger" })
            {
                GameObject t = Obj(side);
                // Both boxes sit at x 0 and y 8; the front one is centred at z -2 and the rear at
                // z -8. With a depth of 1 they span z -2.5 to -1.5 and -8.5 to -7.5.
                t.transform.position = new Vector3(0f, 8f, side == "Front Trigger" ? -2f : -8f);
                t.Add<BoxCollider>(c => c.size = new Vector3(4f, 2f, 1f));
            }

            GameObject gui = Obj("Game GUI");
            GameObject flash = Obj("Photo Flash", null, false);
            AudioSource shutter = Obj("Photo Sound").Add<AudioSource>();
            // Taking a photo hides the game GUI, shows the flash object and plays the shutter clip
            // on its own source.
            Obj("Photo Button").Add<TakePhotoButtonEvents>(p =>
            {
                p.GuiToHide = new[] { gui };
                p.GuiToShow = new[] { flash };
                p.ScreenshotName = "Venue";
                p.AlbumName = "Fishing";
                p.CameraAudioClip = Clip("Shutter", 0.5f);
                p.audioSource = shutter;
            });

            GameObject swinger = Obj("Swinger");
            swinger.Add<DordevexSwinger>(s =>
            {
                s.Arm = Obj("Swinger Arm", swinger);
                // The arm is given a speed of 90 and three targets that differ only in x: 0, 45
                // and 80.
                s.speed = 90f;
                s.NoAlarmPos = new Vector3(0f, 0f, 0f);
                s.AlarmSetPos = new Vector3(45f, 0f, 0f);
                s.RunPos = new Vector3(80f, 0f, 0f);
            });

            Obj("Power Bar").Add<EnergyBar>();
            // The cast target is a child of the cast parent, which is itself a child of the cast
            // origin, and the power meter is given both.
            GameObject castParent = Obj("Cast Parent", Obj("Cast Origin"));
            Obj("Power Meter").Add<DordevexPowerMeter>(p => { p.CastParent = castParent; p.CastTarget = Obj("Cast Target", castParent); });

            GameObject player = Engine.FindInScene("Player");
            player.Add<FirstPersonController>();
            // The camera is a child of the player, so it moves with the controller.
            Obj("Player Camera", player).Add<Camera>();
            // Look sensitivity ranges from 0.5 to 5.
            Slider slider = Obj("Look Slider").Add<Slider>(s => { s.minValue = 0.5f; s.maxValue = 5f; });
            DordevexDisplaySliderValue look = Obj("Look Sensitivity").Add<DordevexDisplaySliderValue>(d =>
            {
                d.SaveToPlayerprefs = true;
                // When SaveToPlayerprefs is set, the value is stored under this key.
                d.PlayprefsKey = "Look Sensitivity";
                d.sliderText = Obj("Look Sensitivity Text").Add<Text>(t => t.text = "Look");
                d.theSlider = slider;
            });
            // The listener is added after the display component exists, so every slider change
            // calls its SliderUpdated.
            slider.onValueChanged.AddListener(look.SliderUpdated);
        }
    }
}
