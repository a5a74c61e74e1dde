/*
 * Builds the menu-library objects of "Main Menu" in code and wires their UI events to their
 * scripts. Build runs top to bottom: each section makes objects with Obj and adds components with
 * Add. Add's setup lambda fills a component's inspector fields before the component is returned
 * and hooked to buttons, dropdowns or lists. The store managers are made only when no IAPManager
 * exists yet, while the shop and its coin-pack button are made on every build.
 * MenuPanelsScene.Build later takes the "Language Panel" made here from the scene.
 */
using I2.Loc;
using SIS;
using UIWidgets;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    /// <summary>The parts of "Main Menu" that run on the menu libraries: the language list, fishing time, quality and
    /// alarm colour settings, tips, the cheat coins button and the store with its shop.</summary>
    public static class MenuLibsScene
    {
        public static void Build()
        {
            GameObject languages = Obj("Language List", Obj("Language Panel"));
            ListView list = languages.Add<ListView>();
            // The language script is given the same ListView whose OnSelect calls its Selected
            // handler.
            DordevexLanguageList languageList = languages.Add<DordevexLanguageList>(l => l.ObjectListview = list);
            list.OnSelect.AddListener(languageList.Selected);

            Dropdown month = Obj("Month Dropdown").Add<Dropdown>(), hour = Obj("Hour Dropdown").Add<Dropdown>();
            DordevexSetFishingTime time = Obj("Fishing Time").Add<DordevexSetFishingTime>(t => { t.MonthDropdown = month; t.HourDropdown = hour; });
            // The warning text is created inactive, so the warning script starts with nothing
            // shown.
            DordevexRealTimeWarning warning = Obj("Real Time Warning").Add<DordevexRealTimeWarning>(w => w.WarningObject = Obj("Real Time Warning Text", null, false));
            // A change to either dropdown reruns both scripts, fishing time first and warning
            // second; the new index v is ignored.
            foreach (Dropdown d in new[] { month, hour })
                d.onValueChanged.AddListener(v => { time.Process(); warning.Process(); });

            Text qualityLabel = Obj("Quality Label").Add<Text>();
            // Quality and alarm colour follow one pattern: a label, a PlayerPrefs key name, and
            // up/down buttons bound to ValueUp and ValueDown.
            DordevexSwitchQuality quality = Obj("Quality").Add<DordevexSwitchQuality>(q => { q.playerprefsName = "Quality Level"; q.label = qualityLabel; });
            Obj("Quality Up").Add<Button>().onClick.AddListener(quality.ValueUp);
            Obj("Quality Down").Add<Button>().onClick.AddListener(quality.ValueDown);

            Text alarmLabel = Obj("Alarm 1 Label").Add<Text>();
            DordevexAlarmColour alarm = Obj("Alarm 1 Colour").Add<DordevexAlarmColour>(a => { a.playerprefsName = "Alarm 1 Colour"; a.label = alarmLabel; });
            Obj("Alarm 1 Up").Add<Button>().onClick.AddListener(alarm.ValueUp);
            Obj("Alarm 1 Down").Add<Button>().onClick.AddListener(alarm.ValueDown);

            Text tipText = Obj("Tip Text").Add<Text>();
            Obj("Tips").Add<DordevexTipsDisplay>(t => { t.tipsText = tipText; t.tips = new[] { "Tip Rig", "Tip Real Time" }; });

            GameObject cheat = Obj("Cheat Coins");
            // The button and the cheat script sit on the same object; the script is added inline
            // and its Clicked becomes the click handler.
            cheat.Add<Button>().onClick.AddListener(cheat.Add<DordevexCheatCoins>().Clicked);

            // Guards against a second DB and IAP manager when the menu is built again.
            if (Object.FindObjectOfType<IAPManager>() == null)
            {
                GameObject db = Obj("DB Manager");
                db.Add<DBManager>();
                GameObject iap = Obj("IAP Manager");
                // Two products: the coin pack, consumable so it can be bought again, and
                // "Giantica", non-consumable, the id the venue purchase button in MenuPanelsScene
                // asks for.
                iap.Add<IAPManager>(m => m.products.AddRange(new[] { new IAPObject { id = CoinPack, type = ProductType.Consumable }, new IAPObject { id = "Giantica", type = ProductType.NonConsumable } }));
                AudioSource audio = iap.Add<AudioSource>();
                // Init is called only after the setup has given the listener its audio source and
                // both named clips.
                iap.Add<DordevexIAPListener>(l => { l.audio = audio; l.PurchaseSound = new AudioClip { name = "Purchase" }; l.FailSound = new AudioClip { name = "Fail" }; }).Init();
            }
            GameObject shop = Obj("Shop");
            shop.Add<ShopManager>();
            GameObject pack = Obj("1000 Coins", shop);
            // The "1000 Coins" button, a child of Shop, buys CoinPack through its IAPItem's
            // Purchase.
            pack.Add<Button>().onClick.AddListener(pack.Add<IAPItem>(i => i.productId = CoinPack).Purchase);
        }

        /// <summary>The 1000-coin pack (the store's own id, which names the game, is not written here).</summary>
        public const string CoinPack = "coins.1000";
    }
}
