/*
 * Tests game scripts that need only the engine core: weight text and scoring, the rig check,
 * first-run PlayerPrefs defaults, the one-time quality reset, values read from scene objects and
 * the head swap. Most tests load a scene through GameTest.Load so Start has run, then read
 * components found by object name. PlayerPrefs start empty in every test, so right after
 * construction counts as the first run.
 */
using Host;
using TerrainRiverbedTools.Splines;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The jobs that run on the engine core alone.</summary>
    public class CoreJobTests : GameTest
    {
        [Fact]
        public void WeightsConvertToPoundsOuncesAndKilograms()
        {
            // 40 oz is 2 lb 8 oz and about 1.134 kg, shown as 1.1kg; 15 oz is 0 lb 15 oz and about
            // 0.425 kg, shown as 0.4kg.
            Assert.Equal("2lb 8oz (1.1kg)", fishWeightConversion.convert(40));
            Assert.Equal("0lb 15oz (0.4kg)", fishWeightConversion.convert(15));

            Load(Scenes.Venue);
            WeightConversion weights = Find<WeightConversion>("Weight Test");
            // The venue's Weight Test object shows the same 2lb 8oz and 1.1kg as 40 oz does above.
            Assert.Equal("2lb 8oz", weights.weightInPounds);
            Assert.Equal("1.1kg", weights.weightInKG);
            // Integer division: 25 oz scores 2500 / 16 = 156.
            Assert.Equal(156, Find<mathScript>("Weight Test").scoreValue);
        }

        [Fact]
        public void DeadbaitRigMustMatchDeadbait()
        {
            Load(Scenes.Venue);
            DordevexDeadbaitAssess assess = Find<DordevexDeadbaitAssess>("Rig Check");
            // Each bait passes only with its own rig: deadbait with the deadbait rig and the
            // boilie with the hair rig; the crossed pairs fail.
            Assert.True(assess.RigCorrect("Deadbait Roach", "Deadbait Rig"));
            Assert.True(assess.RigCorrect("Boilie", "Hair Rig"));
            Assert.False(assess.RigCorrect("Deadbait Roach", "Hair Rig"));
            Assert.False(assess.RigCorrect("Boilie", "Deadbait Rig"));
        }

        [Fact]
        public void AlarmColoursAreSetOnFirstRunOnly()
        {
            Load(Scenes.Menu);
            // With empty prefs, the first menu load writes the default alarm colours 4, 2 and 0.
            Assert.Equal(4, PlayerPrefs.GetInt("Alarm 1 Colour"));
            Assert.Equal(2, PlayerPrefs.GetInt("Alarm 2 Colour"));
            Assert.Equal(0, PlayerPrefs.GetInt("Alarm 3 Colour"));

            // A colour changed after the first run survives the next menu load, so the defaults
            // are written only once.
            PlayerPrefs.SetInt("Alarm 1 Colour", 1);
            Load(Scenes.Menu);
            Assert.Equal(1, PlayerPrefs.GetInt("Alarm 1 Colour"));
        }

        [Fact]
        public void SavedQualityIsResetOnce()
        {
            // A saved level of 4 is reset to 0 in both PlayerPrefs and QualitySettings; a later
            // saved 3 survives the next load, so the reset happens once.
            PlayerPrefs.SetInt("Quality Level", 4);
            QualitySettings.SetQualityLevel(4);
            Load(Scenes.Menu);
            Assert.Equal(0, PlayerPrefs.GetInt("Quality Level"));
            Assert.Equal(0, QualitySettings.GetQualityLevel());

            PlayerPrefs.SetInt("Quality Level", 3);
            Load(Scenes.Menu);
            Assert.Equal(3, PlayerPrefs.GetInt("Quality Level"));
        }

        [Fact]
        public void NoSavedQualityIsLeftAlone()
        {
            Load(Scenes.Menu);
            // With no Quality Level saved, the menu writes no QualityReset key.
            Assert.False(PlayerPrefs.HasKey("QualityReset"));
        }

        [Fact]
        public void PegsRodsAndFishTakeTheirNumbersFromTheScene()
        {
            Load(Scenes.Venue);
            // The peg number is the text "3", matching the object's name "Peg No. 3".
            Assert.Equal("3", Find<pegDetails>("Peg No. 3").pegNumber);
            Assert.Equal(3.25f, Find<rodDetails>("Rod2").testCurvePoundage);
            FishStats fish = Find<FishStats>("Fish");
            // The last argument compares the two floats to 4 decimal places.
            Assert.Equal(1.5f, fish.fishPower, 4);
            Assert.Equal(1.5f, fish.fishStamina, 4);
        }

        [Fact]
        public void SettingTheHeadSwapsItOnTheNextFrame()
        {
            // headSelection is static and outlives the scene, so the test sets it to 0 before
            // loading and puts it back to 0 at the end.
            characterCustomisation.headSelection = 0;
            Load(Scenes.Menu);
            Assert.True(GameObject.Find("Head 1") != null);

            characterCustomisation.headSelection = 2;
            // One frame is enough for selection 2 to swap Head 1 out for Head 3.
            Engine.RunFrames(1);
            Assert.Null(GameObject.Find("Head 1"));
            Assert.NotNull(GameObject.Find("Head 3"));
            characterCustomisation.headSelection = 0;
        }
    }
}
