/*
 * Drives the menu-library scripts, as the menu wires them, by pressing buttons, setting dropdown
 * values and running host commands, then reads labels, PlayerPrefs and library state. The jobs
 * class covers language choice, the start-time dropdowns, the quality and alarm steppers, the
 * rotating tips, cheat coins and a refused coin pack. The rule class covers three things: the
 * purchase listener staying single across menu reloads, a paid purchase marking the shop item
 * while the purchase data stays unchanged, and stepper labels translated after a language change.
 * Purchases fail until Billing.Paid is set.
 */
using System.Linq;
using Host;
using I2.Loc;
using SIS;
using UIWidgets;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The jobs on the menu libraries, through the scripts as "Main Menu" wires them.</summary>
    public class MenuLibsJobTests : GameTest
    {
        /// <summary>
        /// Reads the label's current text each time, so a call after a press sees the new value.
        /// </summary>
        static string Label(string name) => Find<Text>(name).text;

        [Fact]
        public void PickedLanguageIsKeptAndSelectedAgainNextTime()
        {
            Load(Scenes.Menu);
            ListView list = Find<ListView>("Language List");
            // A fresh start lists English then French and selects index 0.
            Assert.Equal(new[] { "English", "French" }, list.DataSource);
            Assert.Equal(0, list.SelectedIndex);

            // Picking index 1 stores "French" under "I2 Language", switches the language code to
            // fr, and makes "Yes" translate to "Oui".
            Commands.Run("select \"Language List\" 1");
            Assert.Equal("French", PlayerPrefs.GetString("I2 Language"));
            Assert.Equal("fr", LocalizationManager.CurrentLanguageCode);
            Assert.Equal("Oui", ScriptLocalization.Get("Yes"));

            // On the next load the stored language is read back and index 1 is selected again.
            Load(Scenes.Menu);
            Assert.Equal(1, Find<ListView>("Language List").SelectedIndex);
            Assert.Equal("French", LocalizationManager.CurrentLanguage);
        }

        [Fact]
        public void ChoosingAMonthSavesItAndWarnsThatRealTimeIsOff()
        {
            Load(Scenes.Menu);
            Dropdown month = Find<Dropdown>("Month Dropdown"), hour = Find<Dropdown>("Hour Dropdown");
            // The start time is stored as "month,hour"; a fresh start stores "0,0", which is real
            // time.
            Assert.Equal("0,0", PlayerPrefs.GetString("StartTime"));
            // 13 month options with March at index 3 means index 0 comes before the twelve months;
            // hour option i shows i, and 0 shows "Real Time".
            Assert.Equal(13, month.options.Count);
            Assert.Equal(new[] { "Real Time", "1", "23" }, new[] { hour.options[0].text, hour.options[1].text, hour.options[23].text });
            Assert.False(Engine.FindInScene("Real Time Warning Text").activeSelf);

            // Setting the dropdown values saves at once, giving "3,14", and shows the warning
            // because the time is no longer real.
            month.value = 3;
            hour.value = 14;
            Assert.Equal("3,14", PlayerPrefs.GetString("StartTime"));
            Assert.Equal("March", month.options[3].text);
            Assert.True(Engine.FindInScene("Real Time Warning Text").activeSelf);

            // Each start goes back to real time.
            Load(Scenes.Menu);
            Assert.Equal("0,0", PlayerPrefs.GetString("StartTime"));
        }

        [Fact]
        public void QualityStepsAndWrapsAroundTheLevels()
        {
            Load(Scenes.Menu);
            // From the starting level 1, one Up gives level 2, "Medium", in both QualitySettings
            // and PlayerPrefs.
            Find<Button>("Quality Up").Press();
            Assert.Equal("Medium", Label("Quality Label"));
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            Assert.Equal(2, PlayerPrefs.GetInt("Quality Level"));

            // Three Downs go 2, 1, 0 and then wrap to 5, "Ultra".
            for (int i = 0; i < 3; i++) Find<Button>("Quality Down").Press();
            Assert.Equal("Ultra", Label("Quality Label"));
            Assert.Equal(5, PlayerPrefs.GetInt("Quality Level"));
        }

        [Fact]
        public void AlarmColourStartsFromTheSavedOneAndWraps()
        {
            Load(Scenes.Menu);
            // The label starts from the saved first-run colour 4, Green.
            Assert.Equal("Green", Label("Alarm 1 Label"));

            // Five Ups from 4 reach 0, Red, so the stepper wraps past its last colour; one Down
            // from 0 wraps back to Orange.
            for (int i = 0; i < 5; i++) Find<Button>("Alarm 1 Up").Press();
            Assert.Equal("Red", Label("Alarm 1 Label"));
            Assert.Equal(0, PlayerPrefs.GetInt("Alarm 1 Colour"));
            Find<Button>("Alarm 1 Down").Press();
            Assert.Equal("Orange", Label("Alarm 1 Label"));
        }

        [Fact]
        public void TipsChangeEveryFifteenSecondsInTheCurrentLanguage()
        {
            Load(Scenes.Menu);
            string[] english = { ScriptLocalization.Get("Tip Rig"), ScriptLocalization.Get("Tip Real Time") };
            Assert.Contains(Label("Tip Text"), english);

            // The language changes while a tip is showing; the English tip stays until the
            // 15-second change, and the next tip is in French.
            LocalizationManager.CurrentLanguage = "French";
            string[] french = { ScriptLocalization.Get("Tip Rig"), ScriptLocalization.Get("Tip Real Time") };
            // Only 14 seconds have passed so far, so the English tip is still shown.
            Engine.RunSeconds(14f);
            Assert.Contains(Label("Tip Text"), english);
            // The extra 1.1 seconds brings the total past 15, so the next tip is drawn from the
            // French set.
            Engine.RunSeconds(1.1f);
            Assert.Contains(Label("Tip Text"), french);
        }

        [Fact]
        public void CheatCoinsAddToTheSavedFunds()
        {
            Load(Scenes.Menu);
            // Two presses give 20000 coins, and the total is written into the PlayerPrefs "data"
            // string.
            Find<Button>("Cheat Coins").Press();
            Find<Button>("Cheat Coins").Press();
            Assert.Equal(20000, DBManager.GetFunds("coins"));
            Assert.Contains("20000", PlayerPrefs.GetString("data"));
        }

        [Fact]
        public void CoinPackIsRefusedAsUnpaid()
        {
            Load(Scenes.Menu);
            // Billing is unpaid by default, so the pack is refused with a message and a single
            // "Fail" one-shot, adds no coins and does not mark its item.
            Find<Button>("1000 Coins").Press();
            Assert.Equal("Purchase failed: the payment was not made.", ShopManager.Message);
            Assert.Equal("Fail", Find<AudioSource>("IAP Manager").oneShots.Single().name);
            Assert.Equal(0, DBManager.GetFunds("coins"));
            Assert.False(Find<IAPItem>("1000 Coins").purchased);
        }
    }
}

namespace Game.Tests
{
    /// <summary>The rules under the menu jobs: purchase data in PlayerPrefs "data", billing, the store's wiring
    /// across scene loads, and languages.</summary>
    public class MenuLibsRuleTests : GameTest
    {
        [Fact]
        public void PaidPurchaseMarksTheShopItemButNotThePurchaseData()
        {
            // Loading the menu twice checks that the purchase listener is subscribed only once,
            // shown by the single one-shot after one press.
            Load(Scenes.Menu);
            Load(Scenes.Menu);
            // Registers a Rod2 non-consumable product and an item for it at runtime, outside the
            // menu's own items.
            Find<IAPManager>("IAP Manager").products.Add(new IAPObject { id = "Rod2", type = ProductType.NonConsumable });
            GameObject rod = new GameObject("Rod 2 Item");
            IAPItem rodItem = rod.AddComponent<IAPItem>();
            rodItem.productId = "Rod2";
            AudioSource audio = Find<AudioSource>("IAP Manager");

            // The listener stays subscribed once, however often the menu loads.
            Find<Button>("1000 Coins").Press();
            Assert.Single(audio.oneShots);

            // Once paid, both purchases play "Purchase"; only the rod item is marked, and the
            // purchase data does not record Rod2.
            Billing.Paid = true;
            rodItem.Purchase();
            Find<Button>("1000 Coins").Press();
            Assert.True(rodItem.purchased);
            Assert.False(Find<IAPItem>("1000 Coins").purchased);
            Assert.False(DBManager.isPurchased("Rod2"));
            // The clips come in press order: the unpaid fail first, then the two paid purchases.
            Assert.Equal(new[] { "Fail", "Purchase", "Purchase" }, audio.oneShots.Select(c => c.name));
        }

        [Fact]
        public void LabelsFollowTheChosenLanguage()
        {
            Load(Scenes.Menu);
            // After French is picked, Alarm 1 Up goes from 4 to 5, "Violet", and Quality Down goes
            // from 1 to 0, "Très basse".
            Commands.Run("select \"Language List\" 1");

            Find<Button>("Alarm 1 Up").Press();
            Assert.Equal("Violet", Find<Text>("Alarm 1 Label").text);
            Find<Button>("Quality Down").Press();
            Assert.Equal("Très basse", Find<Text>("Quality Label").text);
        }
    }
}
