/*
 * Builds the character creation scene and adds the saved character to the main menu. Build makes
 * an avatar with its wardrobe library, an orbit camera rig with a focus component, and a canvas
 * whose toolbar buttons call methods on the creation menu and the focus component. The creation
 * menu is given the avatar, both toolbars, an Edit button, a default JSON recipe, four colour
 * tables and two named animator controllers. The Save button writes the avatar's current recipe to
 * the PlayerPrefs key "Character". AddToMenu puts a second avatar into "Main Menu", set to spawn
 * from the same default recipe, and adds a button whose click loads this scene by Name.
 */
using UMA;
using UMA.CharacterSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    /// <summary>"Character Creation" (DordevexCreateUMAMenu, DordevexFocusTarget) and, in "Main Menu", the saved
    /// character (DordevexLoadUMA) with the button that opens the creation.</summary>
    public static class CharacterScene
    {
        /// <summary>
        /// AddToMenu hands this same constant to the menu's scene button, so that button loads the
        /// scene Build sets up.
        /// </summary>
        public const string Name = "Character Creation";

        /// <summary>The character the inspectors hold for a first run.</summary>
        const string DefaultCharacter = "{\"race\":\"HumanMaleDCS\",\"wardrobe\":{\"Hair\":\"Short Hair\",\"Chest\":\"Fleece\",\"Legs\":\"Trousers\",\"Feet\":\"Boots\"}}";

        public static void Build()
        {
            // Avatar() builds the wardrobe library too, so the recipes exist before the menu is
            // given the avatar.
            DynamicCharacterAvatar avatar = Avatar();
            GameObject target = Obj("Camera Target");
            target.transform.position = new Vector3(0f, 1f, 0f);
            GameObject rig = Obj("Orbit Camera");
            rig.Add<UltimateOrbitCamera>(o => o.target = target.transform);
            GameObject cam = Obj("Main Camera", rig);
            cam.Add<Camera>();
            // The focus component gets the same target and the camera that is the rig's child. Its
            // SetFocusToHead and ResetFocus are bound to the Head and Body buttons below.
            DordevexFocusTarget focus = rig.Add<DordevexFocusTarget>(f => { f.Target = target; f.CameraGameObject = cam; f.camFocusPos = new Vector3(0f, 0.2f, 0f); });

            GameObject canvas = Obj("Canvas");
            canvas.Add<Canvas>();
            GameObject top = Obj("Top Toolbar", canvas, false), bottom = Obj("Bottom Toolbar", canvas, false), start = Obj("Start Panel", canvas);
            DordevexCreateUMAMenu menu = start.Add<DordevexCreateUMAMenu>(m =>
            {
                m.Avatar = avatar;
                m.TopToolbar = top;
                m.BottomToolbar = bottom;
                // The lambda closes over m, so the Edit button calls EditCharacter on the menu
                // being configured here. The button is hidden straight after it is made.
                m.EditButton = Button("Edit Button", start, "Edit", () => m.EditCharacter());
                m.EditButton.SetActive(false);
                // AddToMenu gives the main menu's loader the same recipe, so both scenes start
                // from the same character on a first run.
                m.DefaultCharacter = DefaultCharacter;
                // Each Table call turns its colours, in order, into one entry each. These three
                // skin tones give a table of three.
                m.SkinColors = Table(new Color(0.96f, 0.8f, 0.69f), new Color(0.76f, 0.57f, 0.45f), new Color(0.4f, 0.26f, 0.18f));
                m.HairColors = Table(Color.black, new Color(0.45f, 0.3f, 0.15f), new Color(0.9f, 0.8f, 0.5f), new Color(0.5f, 0.5f, 0.5f));
                m.EyeColors = Table(new Color(0.3f, 0.5f, 0.9f), new Color(0.4f, 0.25f, 0.1f), new Color(0.3f, 0.6f, 0.3f));
                m.ClothingColors = Table(new Color(0.2f, 0.35f, 0.2f), new Color(0.4f, 0.35f, 0.25f), Color.black, new Color(0.15f, 0.2f, 0.4f));
                // Both controllers are bare runtime instances that carry only a name.
                m.MaleAnimatorController = new RuntimeAnimatorController { name = "Male" };
                m.FemaleAnimatorController = new RuntimeAnimatorController { name = "Female" };
            });
            Button("Male Button", top, "Male", menu.CreateMale);
            Button("Female Button", top, "Female", menu.CreateFemale);
            Button("Randomise Button", top, "Randomise", menu.RandomiseAvatar);
            Button("Head Button", top, "Head", focus.SetFocusToHead);
            Button("Body Button", top, "Body", focus.ResetFocus);
            // The scene's save event keeps the avatar's recipe where DordevexCreateUMAMenu and DordevexLoadUMA read it.
            Button("Save Button", bottom, "Save", () => PlayerPrefs.SetString("Character", avatar.GetCurrentRecipe()));
            Button("Exit Button", bottom, "Exit", menu.Exit);
        }

        /// <summary>"Main Menu"'s saved character and the button to the character creation.</summary>
        public static void AddToMenu()
        {
            // The loader goes on the avatar's own object and is given the shared default recipe,
            // with SpawnAtStart set to true.
            Avatar().gameObject.Add<DordevexLoadUMA>(l => { l.DefaultCharacter = DefaultCharacter; l.SpawnAtStart = true; });
            // The button is made with a null callback, so Button adds no listener. The click
            // listener is added afterwards, because the scene-changing component it calls is
            // created on this same button object.
            GameObject button = Button("Character Button", null, "Character", null);
            button.GetComponent<Button>().onClick.AddListener(button.Add<DordevexButtonFunctions>(b => b.SceneName = Name).Clicked);
        }

        /// <summary>An avatar with its animator, and the scene's library of wardrobe items.</summary>
        static DynamicCharacterAvatar Avatar()
        {
            // Wardrobe runs on every Avatar call, so each scene that builds an avatar also gets
            // its own "UMA_DCS" library object.
            Wardrobe();
            GameObject avatar = Obj("Avatar");
            avatar.Add<Animator>();
            return avatar.Add<DynamicCharacterAvatar>();
        }

        /// <summary>The scene's library of wardrobe items (the venue's too).</summary>
        public static void Wardrobe()
        {
            // Most items fit both races, but "Long Hair" fits only HumanFemaleDCS and "Beard" fits
            // only HumanMaleDCS. Hair and beard pass a null colour, so they get no shared colour
            // name.
            Obj("UMA_DCS").Add<DynamicCharacterSystem>(s => s.recipes.AddRange(new[]
            {
                Item("Short Hair", "Hair", null, "HumanMaleDCS", "HumanFemaleDCS"), Item("Long Hair", "Hair", null, "HumanFemaleDCS"),
                Item("Beard", "Beard", null, "HumanMaleDCS"),
                Item("Fleece", "Chest", "Top", "HumanMaleDCS", "HumanFemaleDCS"), Item("Jacket", "Chest", "Top", "HumanMaleDCS", "HumanFemaleDCS"),
                Item("Trousers", "Legs", "Bottom", "HumanMaleDCS", "HumanFemaleDCS"), Item("Waders", "Legs", "Bottom", "HumanMaleDCS", "HumanFemaleDCS"),
                Item("Boots", "Feet", "Boots", "HumanMaleDCS", "HumanFemaleDCS"),
            }));
        }

        /// <summary>
        /// The colour argument is added only when it is non-null. Each race is appended to
        /// compatibleRaces in the order given.
        /// </summary>
        static UMATextRecipe Item(string name, string slot, string colour, params string[] races)
        {
            UMATextRecipe r = ScriptableObject.CreateInstance<UMATextRecipe>();
            r.name = name;
            r.wardrobeSlot = slot;
            r.compatibleRaces.AddRange(races);
            if (colour != null) r.sharedColorNames.Add(colour);
            return r;
        }

        /// <summary>
        /// ConvertAll keeps both the count and the order of the colours, so the table's indices
        /// follow the arguments.
        /// </summary>
        static SharedColorTable Table(params Color[] colors)
        {
            SharedColorTable t = ScriptableObject.CreateInstance<SharedColorTable>();
            t.colors = System.Array.ConvertAll(colors, c => new OverlayColorData { color = c });
            return t;
        }

        /// <summary>
        /// The label Text and the Button sit on one object. A null onClick leaves the button with
        /// no listener, and AddToMenu relies on that.
        /// </summary>
        static GameObject Button(string name, GameObject parent, string label, UnityAction onClick)
        {
            GameObject go = Obj(name, parent);
            go.Add<Text>(t => t.text = label);
            Button button = go.Add<Button>();
            if (onClick != null) button.onClick.AddListener(onClick);
            return go;
        }
    }
}
