using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using PlayFab;
using PlayFab.ClientModels;
using DoozyUI;
using Host;
using PoqXert.MessageBox;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The online services from "Main Menu": Combu and PlayFab accounts, saves, leaderboards, coins and the old
    /// store's web save.</summary>
    public class OnlineJobTests : GameTest
    {
        /// <summary>
        /// Reads the named label's text at call time.
        /// </summary>
        static string Text(string name) => Find<Text>(name).text;

        [Fact]
        public void CombuRegisterThenLogInRefusingAWrongPassword()
        {
            Load(Scenes.Menu);
            // The 0.1-second wait lets the registration request finish before the message is read.
            Run("click \"Register Instead Button\"", "type \"Register Name Field\" Alice", "type \"Register Password Field\" secret",
                "type \"Register Email Field\" alice@example.com", "click \"Register Button\"", "wait 0.1");
            Assert.Equal("Account created! Logging you in.....", Text("Register Message"));
            // Answering the message box and waiting 2.5 seconds completes the automatic login.
            Run("answer OK", "wait 2.5");
            Assert.Equal("Logged in as: Alice", Text("Logged In Text"));

            Run("click \"Log Out Button\"");
            // Logging out sets the stored player name back to "Unknown Player".
            Assert.Equal("Unknown Player", PlayerPrefs.GetString("Player Name"));
            Run("click \"Profile Button\"", "type \"Password Field\" wrong", "click \"Log In Button\"", "wait 0.1");
            Assert.Equal("Login failed: Wrong password", Text("Log In Message"));
        }

        /// <summary>Another player's device: registers on the service, names itself and posts a score.</summary>
        static void OtherPlayer(string name, int commonCarpOunces)
        {
            // The callbacks are empty and the frame after registering lets it finish, so the name
            // and score below are sent for the account just registered.
            PlayFabClientAPI.RegisterPlayFabUser(new RegisterPlayFabUserRequest { Email = name + "@example.com", Password = "secret1", TitleId = "local-title" }, r => { }, e => { });
            Engine.RunFrames(1);
            PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest { DisplayName = name }, r => { }, e => { });
            // The score is a weight in ounces under the "Common Carp" statistic.
            PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest { Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = "Common Carp", Value = commonCarpOunces } } }, r => { }, e => { });
            Engine.RunFrames(1);
        }

        [Fact]
        public void PlayFabAccountIsCreatedNamedAndLoggedIntoOnTheNextStart()
        {
            Load(Scenes.Menu);
            // The 0.6-second wait comes before the create option is clicked; the mismatched
            // passwords are refused with an Error notification.
            Run("wait 0.6", "click \"Create Account Option\"", "type \"Create User Name Field\" Bob", "type \"Create Email Field\" bob@example.com",
                "type \"Create Password Field\" secret1", "type \"Re-enter Password Field\" secret2", "click \"Create Account Button\"");
            Assert.Equal(("Error", "The passwords do not match."), UIManager.Notifications.Last());
            // With the passwords matching, the account is created, named, and the Player Data view
            // is shown.
            Run("type \"Re-enter Password Field\" secret1", "click \"Create Account Button\"", "wait 0.1",
                "type \"New Display Name Field\" Bob", "type \"Confirm Display Name Field\" Bob", "click \"Set Display Name Button\"", "wait 0.2");
            Assert.Equal("Bob", Text("Player Name Label"));
            Assert.Contains("Player Data", UIManager.VisibleNames);

            // After the restart, the stored details log the player in within 0.2 seconds, and the
            // news text begins with a white colour tag.
            Engine.Reset();
            Scenes.Register();
            Load(Scenes.Menu);
            Run("wait 0.2");
            Assert.True(PlayFabClientAPI.IsClientLoggedIn());
            Assert.Equal("Bob", Text("Player Name Label"));
            Assert.StartsWith("<color=#FFFFFF>", Text("Title News Text"));
        }

        [Fact]
        public void SavedDataIsLoadedBackOnANewDevice()
        {
            OtherPlayer("Cat", 0);
            // Stored email, password and 700 coins let the menu log in, and SaveData raises
            // saveNumber to 1.
            PlayerPrefs.SetString("Player Email", "Cat@example.com");
            PlayerPrefs.SetString("Player Password", "secret1");
            PlayerPrefs.SetString("data", "{\"funds\":{\"coins\":700}}");
            Load(Scenes.Menu);
            Run("wait 0.2", "call \"Save Data\" DordevexSaveData.SaveData", "wait 0.1");
            Assert.Equal(1, PlayerPrefs.GetInt("saveNumber"));

            // Removing the local data and saveNumber mimics a new device, so the next start
            // downloads the save and restores 700 coins.
            PlayerPrefs.DeleteKey("data");
            PlayerPrefs.DeleteKey("saveNumber");
            Engine.Reset();
            Scenes.Register();
            Load(Scenes.Menu);
            Run("wait 0.2");
            Assert.Equal(700, SIS.DBManager.GetFunds("coins"));
            Assert.Equal(("Information", "Your saved data has been downloaded."), UIManager.Notifications.Last());
        }

        [Fact]
        public void LeaderboardListsTheBestFirstWithThePlayerHighlighted()
        {
            // 500 oz is 31 lb 4 oz and about 14.17 kg, shown as 14.2kg; 300 oz is 18 lb 12 oz; the
            // player whose stored name matches is shown in cyan.
            OtherPlayer("Ann", 300);
            OtherPlayer("Bob", 500);
            PlayerPrefs.SetString("Player Name", "Bob");
            Load(Scenes.Menu);
            Run("call Leaderboard DordevexDisplayLeaderboard.LoadTopScores \"Common Carp\"", "wait 0.1");
            string[] lines = Text("Leaderboard Scores").Split('\n');
            Assert.Equal("<color=#00FFFF>1. Bob - 31lb 4oz (14.2kg)</color>", lines[1]);
            Assert.StartsWith("2. Ann - 18lb 12oz", lines[2]);
            Assert.Equal("Biggest Common Carp Catches this month", Text("Leaderboard Title"));
            // Only the start of the reset text is compared.
            Assert.StartsWith("Leaderboard resets on: 12:00 AM - 1 ", Text("Leaderboard Reset"));
        }

        [Fact]
        public void AFailedLeaderboardRequestShowsItsError()
        {
            // Without a login, the service's error text is shown in place of scores.
            Load(Scenes.Menu);
            Run("call Leaderboard DordevexDisplayLeaderboard.LoadTopScores \"Common Carp\"", "wait 0.1");
            Assert.Equal("/Client/GetLeaderboard: Must be logged in to call this method", Text("Leaderboard Scores"));
        }

        [Fact]
        public void LoggingInAfterARefusedAccountLoadsTheSavedData()
        {
            // Seeds the account's purchaseData with 700 coins; the failed account creation is
            // followed by a login, which loads that data into funds.
            OtherPlayer("Cat", 0);
            PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = new Dictionary<string, string> { { "purchaseData", "{\"funds\":{\"coins\":700}}" } } }, r => { }, e => { });
            Engine.RunFrames(1);
            Load(Scenes.Menu);
            Run("wait 0.6", "click \"Create Account Option\"", "type \"Create Email Field\" Cat@example.com", "type \"Create Password Field\" secret1",
                "type \"Re-enter Password Field\" secret2", "click \"Create Account Button\"", "click \"Log In Option\"",
                "type \"Login Email Field\" Cat@example.com", "type \"Login Password Field\" secret1", "click \"Login Button\"", "wait 0.2");
            Assert.Equal(700, SIS.DBManager.GetFunds("coins"));
        }

        [Fact]
        public void FishingCostIsTakenOnceAndTheOldStoreSavesToTheWeb()
        {
            // 120 coins minus one cost of 50 leaves 70, so the second DeductCost takes nothing.
            SIS.DBManager.SetFunds("coins", 120);
            PlayerPrefs.SetString("Email", "dan@example.com");
            Load(Scenes.Menu);
            Run("call \"Fishing Cost\" DordevexFishingCost.DeductCost", "call \"Fishing Cost\" DordevexFishingCost.DeductCost");
            Assert.Equal(70, SIS.DBManager.GetFunds("coins"));

            storeManager store = Find<storeManager>("Old Store");
            // Item 0 is bought and item 4 is refused, each with its own sound.
            Run("call \"Old Store\" storeManager.purchaseItem 0", "call \"Old Store\" storeManager.purchaseItem 4");
            Assert.Equal(new[] { "Purchase", "No Purchase" }, MasterAudio.Played);
            Run("call \"Old Store\" storeManager.SaveCloudData", "wait 0.1");
            // Clears the local state after the web save; loading brings back item 0's ownership
            // while the balance stays 0.
            store.playerBalance = 0;
            store.itemOwned = new bool[10];
            Run("call \"Old Store\" storeManager.LoadCloudData", "wait 0.1");
            Assert.Equal(0, store.playerBalance);
            Assert.True(store.itemOwned[0]);
        }
    }
}
