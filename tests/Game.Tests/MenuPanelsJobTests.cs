/*
 * Walks the menu's panels through host click, select and type commands and game-time steps: the
 * first-run prompts and splash round trip, settings that persist, the venue list with its purchase
 * lock, and records that open a species leaderboard. A panel counts as shown only when it is
 * active in the hierarchy. One test simulates a new launch by saving PlayerPrefs, resetting the
 * engine and registering the scenes again before reloading the menu.
 */
using System.Linq;
using Host;
using I2.Loc;
using UIWidgets;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The menu's panels, settings, venue list and records, through the scripts as "Main Menu" wires them.</summary>
    public class MenuPanelsJobTests : GameTest
    {
        /// <summary>
        /// Uses activeInHierarchy, so a panel whose parent is hidden counts as hidden.
        /// </summary>
        static bool Shown(string name) => Engine.FindInScene(name).activeInHierarchy;

        /// <summary>
        /// Clicks Back Button before the given main-panel button.
        /// </summary>
        static void OpenFromMainPanel(string button)
        {
            Commands.Run("click \"Back Button\"");
            Commands.Run("click \"" + button + "\"");
        }

        [Fact]
        public void FirstRunAsksForNameAndLanguageThenTheSplashOpensTheMainPanel()
        {
            Load(Scenes.Menu);
            Assert.True(Shown("Name Prompt"));
            Assert.StartsWith("Please enter your name", Find<Text>("Name Info Text").text);
            Assert.True(Shown("Language Panel"));
            Assert.False(Shown("Main Panel"));
            // After 1.5 seconds the fade overlay has gone.
            Engine.RunSeconds(1.5f);
            Assert.False(Shown("Fade"));

            Commands.Run("select \"Language List\" 1");
            Commands.Run("click \"Language Done Button\"");
            // One second after Done the splash scene is active; 5.1 more seconds return to the
            // menu with the main panel shown.
            Engine.RunSeconds(1f);
            Assert.Equal(MenuPanelsScene.Splash, SceneManager.GetActiveScene().name);
            Engine.RunSeconds(5.1f);
            Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);
            Assert.True(Shown("Main Panel"));
            Assert.False(Shown("Language Panel"));

            Commands.Run("click \"Settings Button\"");
            Assert.True(Shown("Settings Panel"));
            Assert.False(Shown("Main Panel"));
            Commands.Run("click \"Back Button\"");
            Commands.Run("click \"Quit Button\"");
            // Quit only sets the engine's QuitRequested flag, so the test keeps running.
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void LanguageDropdownSwitchesLabelsAndKeepsTheChoice()
        {
            Load(Scenes.Menu);
            OpenFromMainPanel("Settings Button");
            Dropdown dropdown = Find<Dropdown>("Language Dropdown");
            Assert.Equal(new[] { "English", "French" }, dropdown.options.Select(o => o.text));
            // Index 1 switches the labels to French, so Quality Up from 1 to 2 shows "Moyenne".
            Commands.Run("select \"Language Dropdown\" 1");
            Assert.Equal("French", Find<Text>("Language Label").text);
            Commands.Run("click \"Quality Up\"");
            Assert.Equal("Moyenne", Find<Text>("Quality Label").text);

            // Saves PlayerPrefs before the engine reset and registers the scenes again as the
            // GameTest constructor does, so the reloaded menu reads the stored language.
            PlayerPrefs.Save();
            Engine.Reset();
            Scenes.Register();
            Load(Scenes.Menu);
            Commands.Run("click \"Settings Button\"");
            Assert.Equal(1, Find<Dropdown>("Language Dropdown").value);
            Assert.Equal("fr", LocalizationManager.CurrentLanguageCode);
        }

        [Fact]
        public void SettingsAreSavedAndRestored()
        {
            Load(Scenes.Menu);
            // The menu sets a 30 fps target frame rate on load.
            Assert.Equal(30, Application.targetFrameRate);
            OpenFromMainPanel("Settings Button");
            Assert.True(Find<Toggle>("Ambience Toggle").isOn);
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            Commands.Run("click \"Ambience Toggle\"");
            // Turning shadows off drops the quality level from 1 to 0.
            Commands.Run("click \"Shadows Toggle\"");
            Assert.Equal(0, QualitySettings.GetQualityLevel());
            Commands.Run("type \"Email Field\" a@b.c");
            Commands.Run("type \"Confirm Email Field\" a@b.c");
            // Backup stores the entered email, which the reloaded settings show in the confirm
            // field.
            Commands.Run("click \"Backup Button\"");

            Load(Scenes.Menu);
            OpenFromMainPanel("Settings Button");
            Assert.Equal(0, PlayerPrefs.GetInt("Ambience Sounds"));
            Assert.False(Find<Toggle>("Ambience Toggle").isOn);
            Assert.False(Find<Toggle>("Shadows Toggle").isOn);
            Assert.Equal("a@b.c", Find<InputField>("Confirm Email Field").text);
        }

        [Fact]
        public void VenuesAreSortedLockedUntilBoughtAndGoLoadsTheVenue()
        {
            Load(Scenes.Menu);
            OpenFromMainPanel("Venues Button");
            // The list is alphabetical and its first venue starts locked, with Purchase shown and
            // Go hidden.
            Assert.Equal(new[] { "Giantica", "Willow Pool" }, Find<ListView>("Venue List").DataSource);
            Assert.Equal("Common Carp, Mirror Carp, Ghost Koi, Tench, Bream", Find<Text>("Venue Species").text);
            Assert.True(Shown("Venue Lock") && Shown("Purchase Button"));
            Assert.False(Shown("Go Button"));
            Commands.Run("click \"Purchase Button\"");
            Assert.Equal("Purchase failed: the payment was not made.", SIS.ShopManager.Message);

            // Index 1 is marked coming soon and shows neither Purchase nor Go.
            Commands.Run("select \"Venue List\" 1");
            Assert.True(Shown("Coming Soon Text"));
            Assert.False(Shown("Purchase Button") || Shown("Go Button"));

            // Marking the venue bought unlocks it; Go logs a "Session Started" event naming the
            // venue, and the venue scene is active 1.1 seconds later.
            SIS.DBManager.SetToPurchased("Giantica");
            Commands.Run("select \"Venue List\" 0");
            Assert.False(Shown("Venue Lock"));
            Commands.Run("click \"Go Button\"");
            Assert.Equal("Giantica", Analytics.Events.Single(e => e.Key == "Session Started").Value["Venue"]);
            Engine.RunSeconds(1.1f);
            Assert.Equal(Scenes.Venue, SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void RecordsListCatchesAndASpeciesButtonOpensItsLeaderboard()
        {
            // Species Records holds a weight in ounces per species index: 0 shows "Never Caught"
            // and 40 shows 2lb 8oz (1.1kg).
            PlayerPrefsX.SetIntArray("Species Records", new[] { 0, 40 });
            Load(Scenes.Menu);
            OpenFromMainPanel("Records Button");
            string[] buttons = Engine.FindInScene("Records List").GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
            Assert.Equal(20, buttons.Length);
            Assert.Equal("Common Carp - Never Caught", buttons[0]);
            Assert.Equal("Mirror Carp - 2lb 8oz (1.1kg)", buttons[1]);

            // Run fails the test if any line prints "Command failed", which Commands.Run alone
            // would not catch.
            Run("click \"Back Button\"");
            Assert.DoesNotContain("Profile", DoozyUI.UIManager.VisibleNames);
            // The clicked species button opens the Mirror Carp leaderboard, which matches the
            // second record, without showing the profile panel.
            Run("click \"Records Button\"", "click \"Species Button(Clone)#2\"");
            Assert.Equal("Biggest Mirror Carp Catches this month", Find<Text>("Leaderboard Title").text);
            Assert.True(Shown("Leaderboard"));
            Assert.False(Shown("Profile Panel"));
        }
    }
}
