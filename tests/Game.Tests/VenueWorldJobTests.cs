/*
 * Tests the venue's world by loading the scene with chosen preferences, stepping game time and
 * asserting on what changes. It covers weather, season and time of day, live weather and its
 * fallback, marker and fish finder readings, the float, voices, photos, swinger, cast power and
 * look sensitivity. Real-weather facts poll with WaitFor, which steps frames and sleeps between
 * checks until the server's data arrives. Weather reads the DordevexRandomWeather on "Sky" again
 * on each use, so it refers to whichever scene is currently loaded.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using com.ootii.Messages;
using Host;
using SIS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The venue's world: weather and time, marker, fish finder and float, voices, photo, swinger, power
    /// meter and look sensitivity.</summary>
    public class VenueWorldJobTests : GameTest
    {
        static DordevexRandomWeather Weather => Find<DordevexRandomWeather>("Sky");

        [Fact]
        public void SimulatedWeatherFollowsTheSavedMonthAndHour()
        {
            // StartTime holds "month,hour", as the two asserts that follow confirm: "1,22" is
            // January at 22:00, which is winter and night.
            PlayerPrefs.SetString("StartTime", "1,22");
            QualitySettings.SetQualityLevel(2);
            Load(Scenes.Venue);
            TOD_Sky sky = TOD_Sky.Instance;
            Assert.Equal(1, sky.Cycle.DateTime.Month);
            Assert.Equal(22, sky.Cycle.DateTime.Hour);
            Engine.RunSeconds(1.5f);
            Assert.Equal(DordevexRandomWeather.Season.Winter, DordevexRandomWeather.season);
            Assert.Contains("January", Find<Text>("Date Text").text);
            Assert.EndsWith("ºC", Find<Text>("Temperature Text").text);

            // Winter: the snowy tree, the winter grass and reeds, no lilies.
            Assert.True(Engine.FindInScene("Willow Winter").activeSelf);
            Assert.False(Engine.FindInScene("Willow Summer").activeSelf);
            Assert.Null(Engine.FindInScene("Lily"));
            Assert.Equal("Grass Winter", Find<MeshRenderer>("Grass").sharedMaterial.name);
            Assert.Equal("Reeds Winter", Find<MeshRenderer>("Reeds").sharedMaterial.name);

            // Night: night sounds, night fog, a dull reflection.
            Assert.True(sky.IsNight);
            Assert.True(Find<AudioSource>("Night Sounds").enabled);
            Assert.False(Find<AudioSource>("Day Sounds").enabled);
            Assert.Equal(sky.NightFogColor, Find<DynamicFogAndMist.DynamicFog>("Fog").color);
            // At night the water's reflection power is expected to be 0.
            Assert.Equal(0f, Find<MeshRenderer>("Water").material.GetFloat("_ReflectPower"));

            // The clock runs with game time.
            DateTime before = sky.Cycle.DateTime;
            Engine.RunSeconds(60f);
            // 60 s of game time moves the sky clock 47 to 49 minutes, about 0.8 sky minutes per
            // second.
            Assert.InRange((sky.Cycle.DateTime - before).TotalMinutes, 47, 49);
        }

        [Fact]
        public void RealWeatherComesFromTheServerAndAWrongKeyFallsBackToSimulated()
        {
            PlayerPrefs.SetString("StartTime", "0,0");
            QualitySettings.SetQualityLevel(3);
            // Calls Engine.LoadScene instead of Load, and sets a wrong key right after loading, so
            // the first weather request is expected to fail.
            Engine.LoadScene(Scenes.Venue);
            Weather.OpenWeatherMapAppId = "wrong-key";
            // Waits until simulated weather has shown, either as a cloud choice or the sun icon.
            WaitFor(() => Weather.CloudChoice > 0 || Engine.FindInScene("Sun Icon").activeSelf);
            Assert.NotNull(Find<MeshRenderer>("Reeds").sharedMaterial);
            Assert.False(Find<DordevexWeatherDisplay>("Weather Display").LiveIcon.activeSelf);
            // A real weather number of 0 and a hidden live icon mean the fallback was used.
            Assert.Equal(0, Weather.RealWeatherNumber);
            // The six-hourly retry then finds the real weather, and no simulated weather follows it.
            Weather.OpenWeatherMapAppId = WeatherServer.DefaultAppId;
            Run("call Sky DordevexRandomWeather.DoRealWeather");
            WaitFor(() => Weather.RealCloud != null);
            // With the wait timer zeroed and fixed steps of 1 s, an hour is stepped quickly; the
            // timer staying 0 shows that no simulated weather is scheduled after real weather. The
            // fixed step is set back to 0.02 straight afterwards.
            Weather.waitTime = 0;
            Time.fixedDeltaTime = 1f;
            Engine.Step(3600f);
            Assert.Equal(0, Weather.waitTime);
            Time.fixedDeltaTime = 0.02f;

            // The reload must pick up real weather and apply it to the clouds, the live icon, the
            // wind and today's date.
            Engine.LoadScene(Scenes.Venue);
            WaitFor(() => Weather.RealCloud != null);
            Assert.Equal("broken clouds", Weather.RealCloud);
            Assert.Equal(TOD_WeatherManager.CloudType.Broken, Find<TOD_WeatherManager>("Sky").Clouds);
            Assert.True(Engine.FindInScene("Live Icon").activeSelf);
            Assert.Equal(240f, Find<TOD_Animation>("Sky").WindDegrees);
            Assert.Equal(DateTime.Now.Date, TOD_Sky.Instance.Cycle.DateTime.Date);
        }

        [Fact]
        public void RealTemperatureAndWindAreReadInAnyLocaleAndMoveTheDaysCurve()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE uses a comma for decimals, so the expected values only come out if reading the
            // figures does not depend on the current culture; the finally block restores the old
            // culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                PlayerPrefs.SetString("StartTime", "0,0");
                Engine.LoadScene(Scenes.Venue);
                // A day 5 ºF off all day: the curve is moved to pass through the real temperature now.
                Weather.TimeDifferences = new AnimationCurve(Enumerable.Range(0, 6).Select(i => new Keyframe(i, 5f)).ToArray());
                Weather.PercentAdjust = 0f;
                WaitFor(() => Weather.RealCloud != null);
                Engine.RunFrames(1);
                Assert.Equal(284.6f, Weather.RealTemp, 3);
                Assert.Equal(5.1f, Weather.RealWindStrength, 3);
                // After one frame the calculated temperature must equal the real one in °F,
                // meaning the curve has been moved to pass through it.
                Assert.Equal(Weather.RealFTemp, Weather.CalculatedRealTemp, 3);
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        static void WaitFor(Func<bool> done)
        {
            // Polls at most 500 times, stepping a frame and sleeping 10 ms each time; if the
            // condition never holds it returns quietly, and the asserts that follow fail instead.
            for (int i = 0; i < 500 && !done(); i++)
            {
                Engine.RunFrames(1);
                System.Threading.Thread.Sleep(10);
            }
        }

        [Fact]
        public void MarkerLandsInTheWeedAndReportsDepthAndBottom()
        {
            Load(Scenes.Venue);
            GameObject bomb = Engine.FindInScene("Marker Bomb");
            // The marker is dropped from above the water at z 25 and given 8 s to reach the
            // bottom.
            bomb.transform.position = new Vector3(10f, 6f, 25f);
            bomb.SetActive(true);
            Engine.RunSeconds(8f);
            Assert.Equal("On Bottom", bomb.GetComponent<PlayMakerFSM>().ActiveStateName);
            Assert.StartsWith("Bottom: Weed   Depth: 9.", Find<Text>("Marker Label").text);
            // Exactly one HUD text is expected, and it repeats the depth.
            Assert.StartsWith("Depth: 9.", bl_UHTUtils.GetHUDText.Shown().Single());
        }

        [Fact]
        public void FishFinderDrawsTheDepthsOnlyWhenBought()
        {
            Load(Scenes.Venue);
            Engine.RunFrames(1);
            // Without the purchase the screen stays hidden; the second Load makes the purchase
            // take effect.
            Assert.False(Engine.FindInScene("Fish Finder Screen").activeSelf);

            DBManager.SetToPurchased("FishFinder");
            Load(Scenes.Venue);
            Engine.FindInScene("Sonar").transform.position = new Vector3(0f, 0f, 26f);
            Engine.RunFrames(1);
            Assert.True(Engine.FindInScene("Fish Finder Screen").activeSelf);
            // With the sonar at z 26, all 11 plotted points sit at -9.8, matching the label.
            Assert.Equal("9.8 ft", Find<Text>("Depth Label").text);
            WMG_Series depths = Find<WMG_Series>("Depth Series");
            Assert.Equal(11, depths.pointValues.Count);
            Assert.All(depths.pointValues, p => Assert.Equal(-9.8f, p.y));
        }

        [Fact]
        public void FloatRisesToTheSurfaceThenDipsWhenTakenUnder()
        {
            Load(Scenes.Venue);
            GameObject waggler = Engine.FindInScene("Waggler");
            DordevexBasicFloat f = waggler.GetComponent<DordevexBasicFloat>();
            // Noise moves the float only once it has come up, not from the world origin as it falls.
            f.DoNoise = true;
            waggler.SetActive(true);
            Engine.RunFrames(1);
            // After one frame with noise on, the float must be at z 15 and not pulled toward the
            // world origin.
            Assert.Equal(15f, waggler.transform.position.z);
            f.DoNoise = false;
            Engine.RunSeconds(5f);
            Assert.Equal(0f, waggler.transform.position.y);
            f.FloatScale = 3f;
            Engine.RunFrames(1);
            // Scale 3 is expected to come back from the scale curve at 20, and the bait to hang at
            // -1.5.
            Assert.Equal(3f, f.floatScaleCurve.Evaluate(20f));
            Assert.Equal(-1.5f, f.BaitGameObject.transform.localPosition.y);
            f.TakeFloatUnder();
            Engine.RunSeconds(6f);
            // After being taken under, the float model sinks to -5.
            Assert.Equal(-5f, f.floatModel.transform.localPosition.y, 3);
        }

        [Fact]
        public void AnglerWalkingPastWarnsThenGreetsByTheHour()
        {
            Load(Scenes.Venue);
            GameObject angler = Engine.FindInScene("AI Angler");
            AudioSource voice = angler.GetComponent<AudioSource>();
            // At z -2 the angler triggers one warning; stepping back to -8 must not play a second
            // sound.
            angler.transform.position = new Vector3(0f, 8f, -2f);
            Engine.RunFrames(2);
            Assert.StartsWith("Warning", voice.oneShots.Single().name);
            angler.transform.position = new Vector3(0f, 8f, -8f);
            Engine.RunFrames(2);
            Assert.Single(voice.oneShots);
            // After 2.5 s, passing again at -4 plays a greeting chosen by the sky hour: up to 12
            // Morning, up to 17 Afternoon, otherwise Evening; hour 22, for example, gives Evening.
            Engine.RunSeconds(2.5f);
            angler.transform.position = new Vector3(0f, 8f, -4f);
            Engine.RunFrames(2);
            angler.transform.position = new Vector3(0f, 8f, -8f);
            Engine.RunFrames(2);
            int hour = TOD_Sky.Instance.Cycle.DateTime.Hour;
            Assert.StartsWith(hour <= 12 ? "Morning" : hour <= 17 ? "Afternoon" : "Evening", voice.oneShots.Last().name);
        }

        [Fact]
        public void PhotoIsSavedWithTheGuiHiddenThenShownAgain()
        {
            // The photo folder is placed under temp and named with the process id, and is passed
            // in through GAME_PHOTOS_DIR before the scene loads.
            string photos = Path.Combine(Path.GetTempPath(), "game-photos-" + Environment.ProcessId);
            Environment.SetEnvironmentVariable("GAME_PHOTOS_DIR", photos);
            Load(Scenes.Venue);
            Commands.Run("press C");
            Commands.Run("release C");
            // One photo is expected under "Fishing", named "Venue_*.png"; afterwards the GUI shows
            // again and the flash is hidden.
            Assert.Single(Directory.GetFiles(Path.Combine(photos, "Fishing"), "Venue_*.png"));
            Assert.True(Engine.FindInScene("Game GUI").activeSelf);
            Assert.False(Engine.FindInScene("Photo Flash").activeSelf);
            Assert.Equal("Shutter", Find<AudioSource>("Photo Sound").oneShots.Single().name);
            // Back in the venue, one photo sounds once.
            Load(Scenes.Venue);
            Commands.Run("press C");
            Commands.Run("release C");
            // After the reload, one press of C must give exactly one shutter sound.
            Assert.Single(Find<AudioSource>("Photo Sound").oneShots);
            Directory.Delete(photos, true);
        }

        [Fact]
        public void SwingerArmTurnsToEachPosition()
        {
            Load(Scenes.Venue);
            DordevexSwinger swinger = Find<DordevexSwinger>("Swinger");
            swinger.Rod();
            Engine.RunSeconds(1f);
            // The rod position turns the arm to 45°; 0.2 s after run() it is between 55° and 65°.
            Assert.Equal(45f, swinger.Arm.transform.localEulerAngles.x, 1);
            swinger.run();
            Engine.RunSeconds(0.2f);
            Assert.InRange(swinger.Arm.transform.localEulerAngles.x, 55f, 65f);
        }

        [Fact]
        public void HoldingCastFillsThePowerBarAndSetsTheCastDistance()
        {
            Load(Scenes.Venue);
            string sent = null;
            MessageDispatcher.AddListener("StopCast", m => sent = m.Type);
            Commands.Run("press Space");
            Engine.RunSeconds(0.5f);
            EnergyBar bar = Find<EnergyBar>("Power Bar");
            Assert.True(bar.gameObject.activeSelf);
            // Half a second of holding fills the bar to between 50 and 70.
            Assert.InRange(bar.valueCurrent, 50, 70);
            Commands.Run("release Space");
            Assert.Equal("StopCast", sent);
            Assert.False(bar.gameObject.activeSelf);
            // The cast distance is the bar value × 0.3, for example 60 gives 18 on the cast
            // parent's local z.
            Assert.Equal(bar.valueCurrent * 0.3f, Engine.FindInScene("Cast Parent").transform.localPosition.z, 3);
            Engine.RunSeconds(2.5f);
            // 2.5 s after the cast the bar is back at 0.
            Assert.Equal(0, bar.valueCurrent);
            // A new cast within two seconds of the last keeps charging.
            Commands.Run("press Space");
            Commands.Run("release Space");
            Engine.RunSeconds(1f);
            Commands.Run("press Space");
            Engine.RunSeconds(1.5f);
            Assert.InRange(bar.valueCurrent, 2, 100);
        }

        [Fact]
        public void LookSensitivitySliderSetsAndSavesIt()
        {
            Load(Scenes.Venue);
            // The sensitivity is shown with one decimal place, starting at 2.0.
            Assert.Equal("Look: 2.0", Find<Text>("Look Sensitivity Text").text);
            Find<Slider>("Look Slider").value = 3.5f;
            Assert.Equal("Look: 3.5", Find<Text>("Look Sensitivity Text").text);
            Assert.Equal(3.5f, PlayerPrefs.GetFloat("Look Sensitivity"));
            // The slider's value is both saved to preferences and applied to the player's vertical
            // look sensitivity.
            Assert.Equal(3.5f, Find<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>("Player").m_MouseLook.YSensitivity);
        }
    }
}
