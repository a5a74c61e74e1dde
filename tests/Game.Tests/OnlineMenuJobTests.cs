/*
 * Exercises the main menu's online jobs by scripting UI input through Run commands, then checking
 * screen text, message boxes, PlayerPrefs and the data kept by Server and PlayFabService. Tests
 * seed accounts, scores and statistics directly before loading the menu. They then advance time
 * with "wait" commands or Engine frames so that asynchronous callbacks have landed before each
 * assert. CombuAccount and Restart are the shared setup steps: the first creates a server-side
 * account, and the second starts the menu again from a reset engine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Combu;
using DoozyUI;
using Host;
using PlayFab;
using PlayFab.ClientModels;
using PoqXert.MessageBox;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rest of the online jobs, as a user runs them from "Main Menu".</summary>
    public class OnlineMenuJobTests : GameTest
    {
        /// <summary>
        /// Reads the current string of the named Text component, so asserts compare against what
        /// the UI shows.
        /// </summary>
        static string Text(string name) => Find<Text>(name).text;

        /// <summary>Registers a Combu account from another device.</summary>
        static void CombuAccount(string name, int saveNumber = 0)
        {
            CFSUser user = new CFSUser { userName = name, password = "secret", email = name + "@example.com", character = "", personalRecords = "", purchaseData = "{\"funds\":{\"coins\":900}}", saveNumber = saveNumber, recordSaveNumber = 0 };
            // The assert runs inside the callback, so a failed registration fails the test with
            // the returned error text.
            user.Update((ok, error) => Assert.True(ok, error));
            // One frame is run so the Update callback completes before the test goes on.
            Engine.RunFrames(1);
        }

        [Fact]
        public void CombuPasswordIsChangedWithTheMailedCode()
        {
            CombuAccount("Alice");
            Load(Scenes.Menu);
            Assert.False(Find<Button>("Log In Button").interactable); // empty fields
            Run("click \"Forgot Password Button\"");
            Assert.Equal("Enter your username to reset your password", Text("Log In Message"));
            // With a user name typed, the same button sends the reset mail instead of showing the
            // prompt.
            Run("type \"User Name Field\" Alice", "click \"Forgot Password Button\"", "wait 0.1");
            Assert.Equal("A reset password email has been sent.", MsgBox.Open.message);
            // The reset code is read from the saved server data, as the user would read it from
            // the mail.
            string code = Server.Find(Server.Load(), "Alice").resetCode;
            Run("answer OK", "type \"Reset User Name Field\" Alice", "type \"Reset Code Field\" " + code, "type \"New Password Field\" better",
                "type \"Confirm New Password Field\" other", "click \"Change Password Button\"");
            // Mismatched new and confirm passwords are refused with a message before any change is
            // sent.
            Assert.Equal("Make sure both passwords match!", Text("Reset Password Message"));
            // After the matching change, logging in with the new password shows that the server
            // copy was updated.
            Run("type \"Confirm New Password Field\" better", "click \"Change Password Button\"", "wait 0.1", "answer OK",
                "type \"Password Field\" better", "click \"Log In Button\"", "wait 0.1");
            Assert.Equal("Logged in as: Alice", Text("Logged In Text"));
        }

        [Fact]
        public void CombuNewsBugReportLeaderboardsAndSkippingTheLogIn()
        {
            CombuAccount("Alice");
            CombuAccount("Bob");
            Server.Data data = Server.Load();
            // Both scores go on leaderboard "1". The values are ounces, as the expected text
            // shows: 90 is 5lb 10oz (about 2.55 kg, shown as 2.6kg) and 40 is 2lb 8oz.
            data.scores.Add(new Server.ScoreEntry { leaderboard = "1", userId = Server.Find(data, "Alice").id, value = 40 });
            data.scores.Add(new Server.ScoreEntry { leaderboard = "1", userId = Server.Find(data, "Bob").id, value = 90 });
            // Saved before the menu loads, so the leaderboard request sees both entries.
            Server.Save(data);
            Load(Scenes.Menu);
            Run("type \"User Name Field\" Bob", "type \"Password Field\" secret", "click \"Log In Button\"", "wait 0.2");
            Assert.Equal(6, Text("News Text").Split("\n\n").Length); // the three newest: subject and date, then message

            Run("call Leaderboards DordevexShowLeaderboard.LoadLeaderboardScores 1", "wait 0.1");
            // Entries are ranked highest value first, each on its own line after a leading
            // newline.
            Assert.Equal("\n1. Bob - 5lb 10oz (2.6kg)\n2. Alice - 2lb 8oz (1.1kg)", Text("Leaderboard Text"));
            Run("call \"Cloud Test\" testMe.IncreaseSaveNumber", "wait 0.1");
            // The save-number call is checked through PlayerPrefs, where the asserted value is
            // stored.
            Assert.Equal(1, PlayerPrefs.GetInt("recordSaveNumber"));

            Run("click \"Bug Report Button\"", "type \"Bug Title Field\" Crash");
            // Submit stays disabled while only the title is filled in; typing the description
            // enables it.
            Assert.False(Find<Button>("Submit Bug Button").interactable);
            Run("type \"Bug Description Field\" \"On the peg\"", "click \"Submit Bug Button\"", "wait 0.1");
            Assert.Equal("Bug submitted successfully.", MsgBox.Open.message);
            // Exactly one issue reaches the server, and it carries the typed title.
            Assert.Equal("Crash", Server.Load().issues.Single().title);

            // Logging out and choosing to skip the log-in hides the welcome panel.
            Run("click \"Log Out Button\"", "click \"Profile Button\"", "click \"Skip Log In Button\"");
            Assert.False(Engine.FindInScene("Welcome Panel").activeSelf);
            Load(Scenes.Menu);
            // The skip choice persists, so a fresh menu load does not show the panel again.
            Assert.False(Engine.FindInScene("Welcome Panel").activeSelf);
        }

        /// <summary>
        /// Resets the engine, registers the scenes again and loads the menu, so the test sees a new
        /// start of the game.
        /// </summary>
        static void Restart()
        {
            Engine.Reset();
            Scenes.Register();
            Load(Scenes.Menu);
        }

        [Fact]
        public void OldDataIsImportedOnceSavedToCombuAndNewerServerDataLoaded()
        {
            // These local keys hold a balance, an array of owned-item flags and an unlimited flag,
            // which the log-in is expected to import.
            PlayerPrefs.SetInt("Player Balance", 500);
            PlayerPrefsX.SetBoolArray("Items Owned", new[] { true, false, false, false, true, false });
            PlayerPrefs.SetInt("Unlimited Owned", 1);
            CombuAccount("Alice");
            Load(Scenes.Menu);
            // CheckBackup is called directly; with these keys present it opens the backup window.
            Run("call \"Initial Setup\" DordevexInitialSetup.CheckBackup");
            Assert.True(Engine.FindInScene("Backup Window").activeSelf);
            Run("type \"User Name Field\" Alice", "type \"Password Field\" secret", "click \"Log In Button\"", "wait 0.2");
            // Logging in runs the import: it sets the coins and the items from the flags, removes
            // the old balance key so the import does not repeat, and raises saveNumber to 1.
            Assert.Equal("Previous Data imported successfully.", MsgBox.Open.message);
            Assert.Equal(500, SIS.DBManager.GetFunds("coins"));
            Assert.True(SIS.DBManager.isPurchased("Rod2") && SIS.DBManager.isPurchased("Baitboat") && SIS.DBManager.isPurchased("Giantica"));
            Assert.False(PlayerPrefs.HasKey("Player Balance"));
            Assert.Equal(1, PlayerPrefs.GetInt("saveNumber"));

            // Another device saves newer data; the next start loads it.
            Engine.Reset();
            // The engine reset drops the menu, and the account is authenticated directly so the
            // test can write server data as a second device would.
            CombuManager.platform.Authenticate<CFSUser>("Alice", "secret", (ok, e) => { });
            Engine.RunFrames(1);
            // A save number of 2 is higher than the local 1, so the next start treats the server
            // copy as newer.
            CombuManager.localUser.customData["saveNumber"] = 2;
            CombuManager.localUser.customData["purchaseData"] = "{\"funds\":{\"coins\":900}}";
            CombuManager.localUser.Update((ok, e) => { });
            Engine.RunFrames(1);
            Restart();
            Run("wait 0.2");
            // On restart, the newer server purchase data replaces the local funds, giving 900
            // coins.
            Assert.Equal("Purchase Data Downloaded", MsgBox.Open.message);
            Assert.Equal(900, SIS.DBManager.GetFunds("coins"));
        }

        [Fact]
        public void CombuAccountMovesToPlayFabAndAWeeklyMedalPaysCoins()
        {
            CombuAccount("Alice");
            // Stored Combu credentials with no PlayFab account yet; the menu uses them to move the
            // account.
            PlayerPrefs.SetString("Player Name", "Alice");
            PlayerPrefs.SetString("Player Password", "secret");
            Load(Scenes.Menu);
            Run("wait 1.2");
            // After the move, the Combu email is stored locally and the display-name page is
            // shown.
            Assert.Equal("Alice@example.com", PlayerPrefs.GetString("Player Email"));
            Assert.Contains("ChangeName", UIManager.VisibleNames);

            // Alice wins the week's total weight: a gold medal at the reset.
            PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest { Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = "Total Weight", Value = 400 } } }, r => { }, e => { });
            Engine.RunFrames(1);
            // The PlayFab clock is moved eight days on, past the weekly reset, so the next check
            // finds a finished week.
            PlayFabService.Clock = () => DateTime.UtcNow.AddDays(8);
            int coins = SIS.DBManager.GetFunds("coins");
            // Setting the display name runs that check, and the gold medal brings a count of one,
            // a notification and 300 coins.
            Run("type \"New Display Name Field\" Alice", "type \"Confirm Display Name Field\" Alice", "click \"Set Display Name Button\"", "wait 0.2");
            Assert.Equal("1", Text("Gold Medals"));
            Assert.Contains(("Congratulations!", "You won a gold medal for the total weight caught."), UIManager.Notifications);
            Assert.Equal(coins + 300, SIS.DBManager.GetFunds("coins"));
        }

        [Fact]
        public void InFrenchTheNewsIsTranslatedAndARecoveryEmailIsSent()
        {
            // Registers the PlayFab account first, then resets the engine so the menu starts with
            // only the PlayerPrefs set below.
            PlayFabClientAPI.RegisterPlayFabUser(new RegisterPlayFabUserRequest { Email = "eve@example.com", Password = "secret1", TitleId = "local-title" }, r => { }, e => { });
            Engine.Reset();
            PlayerPrefs.SetString("I2 Language", "French");
            PlayerPrefs.SetString("Player Email", "eve@example.com");
            PlayerPrefs.SetString("Player Password", "secret1");
            Scenes.Register();
            Load(Scenes.Menu);
            // The stored email and password log in automatically during this wait.
            Run("wait 0.2");
            Assert.True(Text("Title News Text").StartsWith("Monthly specimen boards\n"), Text("Title News Text"));

            // Once logged in, the account button opens the profile page.
            Run("click \"Account Button\"");
            Assert.Contains("Profile", UIManager.VisibleNames);

            // Signed out, the password forgotten.
            PlayerPrefs.DeleteKey("Player Password");
            Restart();
            // The confirm field differs from the email, so recovery is refused with a French error
            // notification.
            Run("wait 0.6", "click \"Log In Option\"", "type \"Recover Email Field\" eve@example.com", "type \"Confirm Recover Email Field\" eve@example.org", "click \"Send Recovery Button\"");
            Assert.Equal(("Erreur", "Veuillez saisir une adresse e-mail valide."), UIManager.Notifications.Last());
            Run("type \"Confirm Recover Email Field\" eve@example.com", "click \"Send Recovery Button\"", "wait 0.1");
            // Only the matching address sends, and exactly one recovery email is recorded.
            Assert.Equal("eve@example.com", PlayFabService.RecoveryEmailsSent.Single());
        }

        [Fact]
        public void PurchasesAreSavedOnlyWhenChangedAndCatchCountsRankAroundThePlayer()
        {
            // Registers the player, names it and posts 7 to "Fish Caught", so the leaderboard has
            // one known entry.
            PlayFabClientAPI.RegisterPlayFabUser(new RegisterPlayFabUserRequest { Email = "fay@example.com", Password = "secret1", TitleId = "local-title" }, r => { }, e => { });
            Engine.RunFrames(1);
            PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest { DisplayName = "Fay" }, r => { }, e => { });
            PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest { Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = "Fish Caught", Value = 7 } } }, r => { }, e => { });
            PlayerPrefs.SetString("Player Name", "Fay");
            Load(Scenes.Menu);
            // Saving with unchanged purchase data leaves saveNumber at 0, so nothing was uploaded.
            Run("call \"Save Purchases\" DordevexSaveIAP.Clicked", "wait 0.1");
            Assert.Equal(0, PlayerPrefs.GetInt("saveNumber"));
            // Changing funds makes the data differ, so the next save uploads and raises saveNumber
            // to 1.
            SIS.DBManager.SetFunds("coins", 10);
            Run("call \"Save Purchases\" DordevexSaveIAP.Clicked", "wait 0.1");
            Assert.Equal(1, PlayerPrefs.GetInt("saveNumber"));

            Run("call Leaderboard DordevexDisplayLeaderboard.LoadPlayfabLeaderboard \"Fish Caught\"", "wait 0.1");
            // The player's own row is wrapped in a cyan colour tag; here it is the only row.
            Assert.Equal("\n<color=#00FFFF>1. Fay - 7</color>", Text("Leaderboard Scores"));
            // Only the fixed start of the reset line is checked.
            Assert.StartsWith("Current Weekly Competition ends: 12:00 AM - ", Text("Leaderboard Reset"));
        }
    }
}
