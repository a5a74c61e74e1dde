// Stand-in for UMA (Unity Multipurpose Avatar) and its character system: an avatar's race, wardrobe by slot, DNA and
// shared colours, kept as a JSON recipe string that GetCurrentRecipe writes and LoadFromRecipeString reads (every
// caller loads all of it). Nothing is drawn: a build, run in the avatar's next Update as UMA's generator does, adds
// the "UMARenderer" child with its SkinnedMeshRenderer and the "HeadAdjust" bone, at a height following the DNA.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Events;

namespace UMA
{
    /// <summary>The built character.</summary>
    public class UMAData : MonoBehaviour { }

    public class UMADataEvent : UnityEvent<UMAData> { }

    public class OverlayColorData
    {
        public string name;
        public Color color = Color.white;
    }

    public class SharedColorTable : ScriptableObject
    {
        public OverlayColorData[] colors = new OverlayColorData[0];
    }

    /// <summary>A wardrobe item: its slot, the races that can wear it and (stand-in) the shared colours it uses.</summary>
    public class UMATextRecipe : ScriptableObject
    {
        public string wardrobeSlot;
        public List<string> compatibleRaces = new List<string>();
        public List<string> sharedColorNames = new List<string>();
    }
}

namespace UMA.CharacterSystem
{
    public class DnaSetter
    {
        readonly Dictionary<string, float> dna;
        readonly string name;
        internal DnaSetter(Dictionary<string, float> dna, string name) { this.dna = dna; this.name = name; }
        public void Set(float val) => dna[name] = val;
    }

    /// <summary>The library of wardrobe items that the avatars of the scene pick from.</summary>
    public class DynamicCharacterSystem : MonoBehaviour
    {
        public List<UMATextRecipe> recipes = new List<UMATextRecipe>();
    }

    public class DynamicCharacterAvatar : MonoBehaviour
    {
        public enum LoadOptions { useDefaults = 0, loadRace = 1, loadDNA = 2, loadWardrobe = 4, loadBodyColors = 8, loadWardrobeColors = 16 }
        public enum ChangeRaceOptions { useDefaults = 0 }

        public class RaceSetter { public string name = "HumanMaleDCS"; }

        /// <summary>The humanoid DNA of both races.</summary>
        static readonly string[] DnaNames =
        {
            "height", "headSize", "headWidth", "neckThickness", "armLength", "forearmLength", "armWidth", "forearmWidth",
            "handsSize", "feetSize", "legSeparation", "upperMuscle", "lowerMuscle", "upperWeight", "lowerWeight", "legsSize",
            "belly", "waist", "gluteusSize", "earsSize", "earsPosition", "earsRotation", "noseSize", "noseCurve", "noseWidth",
            "noseInclination", "nosePosition", "nosePronounced", "noseFlatten", "chinSize", "chinPronounced", "chinPosition",
            "mandibleSize", "jawsSize", "jawsPosition", "cheekSize", "cheekPosition", "lowCheekPronounced", "lowCheekPosition",
            "foreheadSize", "foreheadPosition", "lipsSize", "mouthSize", "eyeRotation", "eyeSize", "breastSize", "breastCleavage",
        };
        static readonly string[] BodyColors = { "Skin", "Hair", "Eyes" };

        public RaceSetter activeRace = new RaceSetter();
        public UMADataEvent CharacterCreated = new UMADataEvent();

        readonly Dictionary<string, float> dna = DnaNames.ToDictionary(n => n, n => 0.5f);
        readonly Dictionary<string, UMATextRecipe> wardrobe = new Dictionary<string, UMATextRecipe>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        bool buildPending;
        UMAData umaData;

        static List<UMATextRecipe> Library() => FindObjectOfType<DynamicCharacterSystem>()?.recipes ?? new List<UMATextRecipe>();

        public void ChangeRace(string racename, ChangeRaceOptions customChangeRaceOptions)
        {
            activeRace.name = racename;
            foreach (string n in DnaNames) dna[n] = 0.5f;
            wardrobe.Clear();
            BuildCharacter();
        }

        /// <summary>The library's items that the race can wear, by slot.</summary>
        public Dictionary<string, List<UMATextRecipe>> AvailableRecipes
            => Library().Where(r => r.compatibleRaces.Contains(activeRace.name)).GroupBy(r => r.wardrobeSlot).ToDictionary(g => g.Key, g => g.ToList());

        public void SetSlot(UMATextRecipe utr) => wardrobe[utr.wardrobeSlot] = utr;
        public void ClearSlot(string ws) => wardrobe.Remove(ws);

        public Dictionary<string, DnaSetter> GetDNA() => DnaNames.ToDictionary(n => n, n => new DnaSetter(dna, n));

        public void SetColor(string Name, OverlayColorData colorData, bool UpdateTexture = true) => colors[Name] = colorData.color;

        /// <summary>The body's colours and those of the items worn, white where never set.</summary>
        public OverlayColorData[] CurrentSharedColors
            => BodyColors.Concat(wardrobe.Values.SelectMany(r => r.sharedColorNames)).Distinct()
                .Select(n => new OverlayColorData { name = n, color = colors.TryGetValue(n, out Color c) ? c : Color.white }).ToArray();

        class Recipe
        {
            public string race { get; set; }
            public Dictionary<string, float> dna { get; set; }
            public Dictionary<string, string> wardrobe { get; set; }
            public Dictionary<string, float[]> colors { get; set; }
        }

        public string GetCurrentRecipe() => JsonSerializer.Serialize(new Recipe
        {
            race = activeRace.name,
            dna = dna,
            wardrobe = wardrobe.ToDictionary(p => p.Key, p => p.Value.name),
            colors = colors.ToDictionary(p => p.Key, p => new[] { p.Value.r, p.Value.g, p.Value.b, p.Value.a }),
        });

        /// <summary>Loads a recipe string that GetCurrentRecipe made; items not in the scene's library are left out.</summary>
        public void LoadFromRecipeString(string settingsToLoad, LoadOptions customLoadOptions)
        {
            Recipe recipe = JsonSerializer.Deserialize<Recipe>(settingsToLoad);
            ChangeRace(recipe.race, ChangeRaceOptions.useDefaults);
            foreach (var d in recipe.dna ?? new Dictionary<string, float>()) dna[d.Key] = d.Value;
            foreach (var w in recipe.wardrobe ?? new Dictionary<string, string>())
            {
                UMATextRecipe item = Library().FirstOrDefault(r => r.name == w.Value && r.wardrobeSlot == w.Key);
                if (item != null) wardrobe[w.Key] = item;
            }
            colors.Clear();
            foreach (var c in recipe.colors ?? new Dictionary<string, float[]>()) colors[c.Key] = new Color(c.Value[0], c.Value[1], c.Value[2], c.Value[3]);
        }

        /// <summary>Asks for a build; it runs in the avatar's next Update.</summary>
        public void BuildCharacter(bool updateAtlas = true) => buildPending = true;

        public void ForceUpdate(bool DnaDirty, bool TextureDirty = false, bool MeshDirty = false) => BuildCharacter();

        void Update()
        {
            if (!buildPending) return;
            buildPending = false;
            if (transform.Find("UMARenderer") == null)
            {
                new GameObject("UMARenderer").AddComponent<SkinnedMeshRenderer>().transform.SetParent(transform, false);
                new GameObject("HeadAdjust").transform.SetParent(transform, false);
            }
            transform.Find("HeadAdjust").localPosition = new Vector3(0f, 1f + 1.4f * dna["height"], 0f);
            if (umaData != null) return;
            umaData = gameObject.AddComponent<UMAData>();
            CharacterCreated.Invoke(umaData);
        }
    }
}
