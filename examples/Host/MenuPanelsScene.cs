/*
 * Builds the menu panels of "Main Menu" and the small "Splash" scene, tying every button to a
 * script method through two local Button helpers. Build makes the scene loader, fade and
 * frame-rate objects, then the panels; their order in the panel manager's array fixes which index
 * each button opens. It takes "Language Panel", "Backup Panel" and "Backup Button" from the scene,
 * so those must already exist. Its own "Profile Panel" and "Leaderboard" are later filled in by
 * OnlineScene. BuildSplash only sets up the localization loader and a skip button, both leading
 * back to the menu.
 */
using System;
using DoozyUI;
using UIWidgets;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    /// <summary>The menu's panels in "Main Menu": first run, fade and scene loading, settings, the language dropdown,
    /// the venue list and the personal records; and "Splash", which reads the localization data and opens the menu.</summary>
    public static class MenuPanelsScene
    {
        /// <summary>
        /// One name serves both to register the splash scene and as the target of the language done
        /// button.
        /// </summary>
        public const string Splash = "Splash";

        public static void Build()
        {
            GameObject loader = Obj("Scene Loader");
            loader.Add<SceneLoader>();
            // "Main Menu Buttons" is the same DoozyUI element name that OnlineScene creates for
            // the menu and gives as the PlayFab script's MainMenuElements.
            loader.Add<DordevexDoozyStart>(d => d.Elements = new[] { "Main Menu Buttons" });
            Obj("Fade").Add<UIElement>(e => e.elementName = "Fade").gameObject.Add<DordevexFade>();
            Obj("Frame Rate").Add<DordevexFrameRate>();

            // Only the main panel starts active; venues, settings and profile are created inactive
            // until the panel manager shows them.
            GameObject main = Obj("Main Panel"), venues = Obj("Venue Panel", null, false), settings = Obj("Settings Panel", null, false);
            GameObject profile = Obj("Profile Panel", null, false), language = Engine.FindInScene("Language Panel");
            profile.Add<UIElement>(e => e.elementName = "Profile");
            GameObject prompt = Obj("Name Prompt", null, false);
            Text info = Obj("Name Info Text", prompt).Add<Text>();
            prompt.Add<DordevexPlatformText>(p => p.InfoLabel = info);
            // The buttons are made inside the setup lambda so their handlers can capture m.
            Obj("Panel Manager").Add<AudioSource>().gameObject.Add<DordevexPanelManager>(m =>
            {
                // Array order fixes the ActivatePanel indexes: 0 main, 1 venues, 2 settings, 3
                // language, 4 profile; no button here opens index 3.
                m.panels = new[] { main, venues, settings, language, profile };
                m.NamePanel = prompt;
                // The back button has no parent and always returns to index 0, the main panel.
                Button("Back Button", null, () => m.ActivatePanel(0));
                Button("Venues Button", main, () => m.ActivatePanel(1));
                Button("Settings Button", main, () => m.ActivatePanel(2));
                Button("Records Button", main, () => m.ActivatePanel(4));
            });
            // The generic helper's setup gives the script its address before its OpenUrl is taken
            // as the click handler.
            Button<DordevexOpenUrl>("Website Button", main, u => u.Url = "https://www.example.com/", u => u.OpenUrl);
            // A null setup is allowed here, because Add invokes setup only when one is given.
            Button<DordevexQuitGame>("Quit Button", main, null, q => q.OnClick);
            // Finishing the language choice loads Splash after a delay; BuildSplash shows that
            // Splash then reads the localization data and returns to Main Menu.
            Button<DordevexDoozyLoadScene>("Language Done Button", language, l => { l.SceneName = Splash; l.UseDelayOnClick = true; }, l => l.OnClick);

            // Settings: saved toggles, shadows and the language dropdown; the backup panel keeps the e-mail.
            Toggle ambience = Obj("Ambience Toggle", settings).Add<Toggle>();
            // Saved under "Ambience Sounds", on by default; the toggle's bool argument is dropped
            // and Toggled is called instead.
            DordevexSaveToggle saveAmbience = ambience.gameObject.Add<DordevexSaveToggle>(s => { s.PlayerPrefsName = "Ambience Sounds"; s.DefaultOn = true; });
            ambience.onValueChanged.AddListener(_ => saveAmbience.Toggled());
            Toggle shadows = Obj("Shadows Toggle", settings).Add<Toggle>();
            DordevexSaveToggle saveShadows = shadows.gameObject.Add<DordevexSaveToggle>(s => { s.PlayerPrefsName = "Shadows"; s.DefaultOn = true; });
            DordevexShadowToggle shadow = shadows.gameObject.Add<DordevexShadowToggle>(s => s.Toggle = shadows);
            // One change of the shadows toggle saves the value first, then the shadow script,
            // which holds the same toggle, applies it.
            shadows.onValueChanged.AddListener(_ => { saveShadows.Toggled(); shadow.Toggled(); });
            Text caption = Obj("Language Label", settings).Add<Text>();
            Dropdown dropdown = Obj("Language Dropdown", settings).Add<Dropdown>(d => d.captionText = caption);
            dropdown.onValueChanged.AddListener(dropdown.gameObject.Add<DordevexLanguageDropdown>().Selected);
            GameObject backup = Engine.FindInScene("Backup Panel");
            DordevexBackupData backupData = backup.GetComponent<DordevexBackupData>();
            // The email script reuses the two input fields that the backup panel's
            // DordevexBackupData already holds, so that component must be on "Backup Panel".
            DordevexSaveLoadEmail email = backup.Add<DordevexSaveLoadEmail>(e => { e.InputField = backupData.EmailField; e.ConfirmInputField = backupData.ConfirmEmailField; });
            Engine.FindInScene("Backup Button").GetComponent<Button>().onClick.AddListener(email.SetEmail);

            // Venues from Resources/Venues; the purchase button asks the store for the venue.
            ListView list = Obj("Venue List", venues).Add<ListView>();
            // The venue script sits on the venue panel, and every view part it fills is a child of
            // that panel; the go button both holds the load script and calls its LoadLevel.
            DordevexVenueList venueList = venues.Add<DordevexVenueList>(v =>
            {
                v.ObjectListview = list;
                v.VenueImage = Obj("Venue Image", venues).Add<Image>();
                v.Flag = Obj("Venue Flag", venues).Add<Image>();
                v.Lock = Obj("Venue Lock", venues).Add<Image>();
                v.VenueName = Obj("Venue Name", venues).Add<Text>();
                v.VenueDescription = Obj("Venue Description", venues).Add<Text>();
                v.VenueSpecies = Obj("Venue Species", venues).Add<Text>();
                v.ComingSoonText = Obj("Coming Soon Text", venues).Add<Text>(t => t.text = "Coming Soon");
                v.GoButton = Obj("Go Button", venues);
                v.VenueLoadScript = v.GoButton.Add<DordevexLoadVenueLoad>();
                v.GoButton.Add<Button>().onClick.AddListener(v.VenueLoadScript.LoadLevel);
                v.PurchaseButton = Obj("Purchase Button", venues);
                // The purchase button asks for "Giantica", the non-consumable product registered
                // with the IAP manager in MenuLibsScene.
                v.PurchaseButton.Add<Button>().onClick.AddListener(v.PurchaseButton.Add<SIS.IAPItem>(i => i.productId = "Giantica").Purchase);
            });
            // The list's index and item arguments are discarded; Selected is called with none.
            list.OnSelect.AddListener((i, s) => venueList.Selected());

            // Personal records: a button per species opens its leaderboard (the scores shown are the online part's).
            GameObject board = Obj("Leaderboard", null, false);
            // The leaderboard starts inactive; OnlineScene later takes it from the scene and adds
            // the scores and reset texts to this display.
            board.Add<UIElement>(e => e.elementName = "Leaderboard");
            DordevexDisplayLeaderboard display = board.Add<DordevexDisplayLeaderboard>(d => d.TitleText = Obj("Leaderboard Title", board).Add<Text>());
            GameObject speciesButton = Obj("Species Button");
            Text buttonText = Obj("Species Button Text", speciesButton).Add<Text>();
            // The species button, with its text child and click hookup, serves as the template for
            // the records script's ButtonPrefab, which sits under "Records List" in the profile
            // panel.
            speciesButton.Add<Button>().onClick.AddListener(speciesButton.Add<DordevexSpeciesButton>(b => b.ButtonText = buttonText).OnClick);
            Obj("Fish Records").Add<DordevexFishRecords>(r =>
            {
                r.ButtonPrefab = Engine.MakePrefab(speciesButton);
                r.ButtonParent = Obj("Records List", profile).transform;
                r.Leaderboard = display;
            });
        }

        /// <summary>"Splash": reads the localization data, then opens the menu; a button skips the wait.</summary>
        public static void BuildSplash()
        {
            // The loader is told to open Main Menu next, and the skip button goes to the same
            // scene.
            Obj("Splash").Add<DordevexSetLangSource>(s => s.NextSceneName = Menu);
            Button<DordevexButtonFunctions>("Skip Button", null, b => b.SceneName = Menu, b => b.Clicked);
        }

        static void Button(string name, GameObject parent, UnityAction click) => Obj(name, parent).Add<Button>().onClick.AddListener(click);

        /// <summary>A button whose click calls its own script.</summary>
        static void Button<T>(string name, GameObject parent, Action<T> setup, Func<T, UnityAction> click) where T : Component
        {
            GameObject go = Obj(name, parent);
            // Add runs setup before click reads the component, so the registered handler comes
            // from the script after its fields are set.
            go.Add<Button>().onClick.AddListener(click(go.Add(setup)));
        }
    }
}
