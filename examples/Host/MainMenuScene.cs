/*
 * Builds the "Main Menu" scene: a settings object, a character object with three head options, an
 * audio source for button clicks, and a canvas holding the title, logo, background, version text,
 * name panel, backup panel and a hide-GUI toggle. Input fields and the toggle are wired by
 * listeners that call their components' methods when editing ends or the value changes. After
 * that, the menu FSMs, the menu libraries, the character entry, the menu panels and the online
 * part are built in that order into the same scene.
 */
using Gamestrap;
using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    /// <summary>"Main Menu": the menu canvas with its panels and the settings scripts.</summary>
    public static class MainMenuScene
    {
        public static void Build()
        {
            GameObject settings = Obj("Settings");
            settings.Add<saveAlarmColours>();
            settings.Add<DordevexResetQuality>();

            GameObject character = Obj("Character");
            GameObject[] heads = new GameObject[3];
            // This makes "Head 1" to "Head 3" under the character object. The first head is also
            // given to the customisation component as its Face.
            for (int i = 0; i < heads.Length; i++) heads[i] = Obj("Head " + (i + 1), character, false);
            character.Add<characterCustomisation>(c => { c.Face = heads[0]; c.headOptions = heads; });

            // With playOnAwake off, the clip plays only when something asks for it.
            Obj("_Button Audio").Add<AudioSource>(a => { a.clip = Clip("Click", 0.2f); a.playOnAwake = false; });

            GameObject canvas = Obj("Canvas");
            canvas.Add<Canvas>();
            // The hide component is given the Canvas that was added on the line before.
            canvas.Add<DordevexHideCanvas>(h => h.canvas = canvas.GetComponent<Canvas>());

            GameObject title = Obj("Title", canvas);
            title.Add<Text>(t => t.text = "Fishing");
            title.Add<GradientEffect>(g => { g.top = Color.white; g.bottom = new Color(0.2f, 0.4f, 1f); });
            title.Add<ShadowEffect>();
            Obj("Logo", canvas).Add<Image>().gameObject.Add<MirrorEffect>(m => { m.bottom = new Color(1f, 1f, 1f, 0.2f); m.scale = 0.5f; });
            Obj("Background", canvas).Add<Image>().gameObject.Add<RadialGradientEffect>(r => { r.centerColor = new Color(0.1f, 0.3f, 0.2f); r.radius = 80f; });
            Obj("Version Text", canvas).Add<Text>().gameObject.Add<DordevexVersionNumber>();

            GameObject namePanel = Obj("Name Panel", canvas);
            InputField nameField = Field("Name Field", namePanel);
            DordevexSetName setName = namePanel.Add<DordevexSetName>(n => n.NameField = nameField);
            // The name is saved only when editing ends, through UpdateName. The listener ignores
            // the text that is passed in.
            nameField.onEndEdit.AddListener(_ => setName.UpdateName());
            Obj("Player Name Text", canvas).Add<Text>().gameObject.Add<DordevexSetTextFromPrefs>(t => t.Key = "Player Name");

            GameObject backup = Obj("Backup Panel", canvas);
            GameObject block = Obj("Backup Button Block", backup);
            DordevexBackupData backupData = backup.Add<DordevexBackupData>(b =>
            {
                b.EmailField = Field("Email Field", backup);
                b.ConfirmEmailField = Field("Confirm Email Field", backup);
                b.ButtonBlockObject = block;
            });
            // Both fields call CheckForMatch, so editing either one checks the pair again.
            backupData.EmailField.onEndEdit.AddListener(_ => backupData.CheckForMatch());
            backupData.ConfirmEmailField.onEndEdit.AddListener(_ => backupData.CheckForMatch());
            Obj("Backup Button", backup).Add<Button>().gameObject.Add<DordevexButtonSounds>();

            Toggle hideGui = Obj("Hide GUI Toggle", canvas).Add<Toggle>();
            hideGui.gameObject.Add<DordevexToggleSounds>();
            DordevexSaveToggle saveHideGui = hideGui.gameObject.Add<DordevexSaveToggle>(s => s.PlayerPrefsName = "Hide GUI");
            // The new value is ignored and Toggled runs on every change. This is how a click
            // command on the toggle gets the setting saved.
            hideGui.onValueChanged.AddListener(_ => saveHideGui.Toggled());
            MenuFsms.Build();
            MenuLibsScene.Build();
            // This adds a second wardrobe library, the saved avatar and the "Character" button to
            // this scene.
            CharacterScene.AddToMenu();
            MenuPanelsScene.Build();
            OnlineScene.Build();
        }

        /// <summary>
        /// The Text is made first so that it can be set as the field's text component.
        /// </summary>
        static InputField Field(string name, GameObject parent)
        {
            GameObject go = Obj(name, parent);
            Text text = go.Add<Text>();
            return go.Add<InputField>(f => f.textComponent = text);
        }
    }
}
