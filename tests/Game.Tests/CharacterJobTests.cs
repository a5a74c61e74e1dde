/*
 * Checks character creation in the menu and the data-file step of the download scene by issuing
 * host commands and stepping engine frames or game seconds. The creation test reads the avatar's
 * recipe as JSON before and after a series of clicks. The download tests first point the device
 * and store environment variables at fresh temporary folders, so the download scene sees only the
 * files the test writes. Each test starts from the empty engine and PlayerPrefs that GameTest sets
 * up.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Host;
using UMA.CharacterSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Character creation and loading, and the game data download.</summary>
    public class CharacterJobTests : GameTest
    {
        /// <summary>
        /// Reads the recipe live on every call, so two calls differ whenever the avatar has changed
        /// in between.
        /// </summary>
        static string Recipe() => Find<DynamicCharacterAvatar>("Avatar").GetCurrentRecipe();

        [Fact]
        public void CreatedCharacterIsSavedAsARecipeAndLoadedInTheMenu()
        {
            Load(Scenes.Menu);
            Engine.RunFrames(1);
            // Before any edit the menu shows the default avatar, whose recipe holds the fleece
            // chest.
            Assert.Contains("\"Chest\":\"Fleece\"", Recipe());

            Commands.Run("click \"Character Button\"");
            Engine.RunFrames(1);
            foreach (string button in new[] { "Edit Button", "Female Button" }) Commands.Run("click \"" + button + "\"");
            // Lets 0.6 seconds of game time pass before the head click; the asserts below expect
            // the female race and its animator by then.
            Engine.RunSeconds(0.6f);
            Commands.Run("click \"Head Button\"");
            JsonElement made = JsonDocument.Parse(Recipe()).RootElement;
            Assert.Equal("HumanFemaleDCS", made.GetProperty("race").GetString());
            // The height DNA value must fall between 0.5 and 0.7 inclusive.
            Assert.InRange(made.GetProperty("dna").GetProperty("height").GetSingle(), 0.5f, 0.7f);
            // Exactly the three colour channels named here must be present among the recipe's
            // colours.
            Assert.Equal(3, made.GetProperty("colors").EnumerateObject().Count(c => c.Name is "Skin" or "Hair" or "Eyes"));
            Assert.Equal("Female", Find<Animator>("Avatar").runtimeAnimatorController.name);
            // After the head click, the camera target sits at the same height as the head adjust
            // point.
            Assert.Equal(Engine.FindInScene("HeadAdjust").transform.position.y, Engine.FindInScene("Camera Target").transform.position.y);

            // The recipe is captured before Save and Exit, so equality after the menu returns
            // proves the saved recipe is the one loaded.
            string recipe = Recipe();
            foreach (string button in new[] { "Save Button", "Exit Button" }) Commands.Run("click \"" + button + "\"");
            Engine.RunFrames(1);
            Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);
            Assert.Equal(recipe, Recipe());
        }

        /// <summary>
        /// Builds a per-process temporary folder; "device" sets GAME_OBB_DIR and any other name
        /// sets GAME_OBB_STORE_DIR, e.g. "store" gives &lt;temp&gt;/game-obb-&lt;pid&gt;/store.
        /// </summary>
        static string Folder(string name, bool withDataFile)
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-obb-" + Environment.ProcessId, name);
            // Deleting first keeps files written by an earlier test from making the data file
            // appear present.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            // An empty main.1.obb is enough, because these tests only depend on whether the file
            // exists.
            if (withDataFile) File.WriteAllBytes(Path.Combine(dir, "main.1.obb"), new byte[0]);
            Environment.SetEnvironmentVariable(name == "device" ? "GAME_OBB_DIR" : "GAME_OBB_STORE_DIR", dir);
            return dir;
        }

        [Fact]
        public void DownloadSkipsToTheNextScene()
        {
            Folder("device", false);
            Folder("store", false);
            Load(DownloadScene.Name);
            Assert.Equal("No Data File Found. Downloading....", Find<Text>("Info Text").text);
            // Sets the skip flag and then calls Start again, so the download path reruns with
            // skipping on; the menu is active with no frame run in between.
            Commands.Run("call Downloader DordevexDownloadGame.SkipToNextScene True");
            Commands.Run("call Downloader DordevexDownloadGame.Start");
            Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void FoundDataFileIsLoaded()
        {
            Folder("device", true);
            // Uses Engine.LoadScene rather than Load so the info text is fetched before the first
            // frame runs.
            Engine.LoadScene(DownloadScene.Name);
            Text info = Find<Text>("Info Text");
            Engine.RunFrames(1);
            Assert.Equal("Found Data file. Loading...", info.text);
            Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void MissingDataFileIsWaitedForThenLoaded()
        {
            string device = Folder("device", false);
            Folder("store", false);
            Load(DownloadScene.Name);
            // After 1.2 seconds with no data file in either folder, the scene is waiting for the
            // main path.
            Engine.RunSeconds(1.2f);
            Assert.Equal("Waiting for mainPath ", Find<Text>("Info Text").text);

            File.WriteAllBytes(Path.Combine(device, "main.1.obb"), new byte[0]);
            // Mixes single frames with 10 ms real sleeps for at most 500 rounds, about five
            // seconds of wall time, and stops early once the menu is active.
            for (int i = 0; i < 500 && SceneManager.GetActiveScene().name != Scenes.Menu; i++) { Engine.RunFrames(1); System.Threading.Thread.Sleep(10); }
            Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);
        }
    }
}
