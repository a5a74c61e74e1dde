// Stand-in for UMA's character system: DynamicCharacterAvatar (race, wardrobe by slot, DNA and colours, kept as a
// JSON recipe string that GetCurrentRecipe writes and LoadFromRecipeString reads), DnaSetter, and
// DynamicCharacterSystem, the library of races and wardrobe recipes that avatars pick from. Nothing is drawn: a build
// makes sure the object has its UMAData, an Animator and a "UMARenderer" child with a SkinnedMeshRenderer, and raises
// the events. As with UMA's generator, a build runs in the avatar's next Update, not in the call that asks for it;
// the changes themselves (race, slots, DNA, colours) take effect at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace UMA.CharacterSystem
{
    /// <summary>One DNA value of an avatar; Set writes it back to the avatar (a build then shows it).</summary>
    public class DnaSetter
    {
        public string Name;
        public float Value;
        public int OwnerIndex;
        public string Category;
        readonly DynamicCharacterAvatar owner;

        public DnaSetter(string name, float value, int ownerIndex, DynamicCharacterAvatar owner, string category = "")
        {
            Name = name; Value = value; OwnerIndex = ownerIndex; this.owner = owner; Category = category;
        }

        public void Set(float val)
        {
            Value = val;
            if (owner != null) owner.SetDnaValue(Name, val);
        }
        public void Set() => Set(Value);
        public float Get() => owner != null ? owner.GetDnaValue(Name) : Value;
    }

    /// <summary>The library of races and wardrobe recipes (in UMA it is reached through the UMA context; here an
    /// avatar uses its characterSystem field, else the one active in the scene).</summary>
    public class DynamicCharacterSystem : MonoBehaviour
    {
        public List<RaceData> races = new List<RaceData>();
        public List<UMATextRecipe> recipes = new List<UMATextRecipe>();

        /// <summary>Race name, then wardrobe slot, then the recipes of that slot that the race can wear.</summary>
        public Dictionary<string, Dictionary<string, List<UMATextRecipe>>> Recipes
        {
            get
            {
                var all = new Dictionary<string, Dictionary<string, List<UMATextRecipe>>>();
                foreach (RaceData race in AllRaces()) all[race.raceName] = RecipesBySlot(race, recipes);
                return all;
            }
        }

        /// <summary>The recipes by name.</summary>
        public Dictionary<string, UMATextRecipe> RecipeIndex
        {
            get
            {
                var index = new Dictionary<string, UMATextRecipe>();
                foreach (UMATextRecipe r in recipes) if (r != null && !index.ContainsKey(r.name)) index[r.name] = r;
                return index;
            }
        }

        public void AddRecipe(UMATextRecipe recipe) { if (recipe != null && !recipes.Contains(recipe)) recipes.Add(recipe); }
        public void AddRecipes(IEnumerable<UMATextRecipe> more) { foreach (UMATextRecipe r in more) AddRecipe(r); }
        public void AddRace(RaceData race) { if (race != null && !races.Contains(race)) races.Add(race); }
        public void Refresh(bool forceUpdateRaceLibrary = true, string bundleToGather = "") { }

        public UMATextRecipe GetRecipe(string filename, bool dynamicallyAdd = true)
            => recipes.FirstOrDefault(r => r != null && r.name == filename);

        /// <summary>A race of this library, else one UMA ships (HumanMaleDCS, HumanFemaleDCS).</summary>
        public RaceData GetRace(string raceName)
            => races.FirstOrDefault(r => r != null && r.raceName == raceName) ?? RaceData.BuiltIn(raceName);

        public List<UMATextRecipe> GetRecipesForRaceSlot(string race, string slot)
        {
            RaceData r = GetRace(race);
            return r == null ? new List<UMATextRecipe>() : recipes.Where(x => r.CanWear(x) && x.wardrobeSlot == slot).ToList();
        }
        public List<string> GetRecipeNamesForRaceSlot(string race, string slot) => GetRecipesForRaceSlot(race, slot).Select(r => r.name).ToList();

        IEnumerable<RaceData> AllRaces()
            => races.Where(r => r != null).Concat(new[] { RaceData.BuiltIn("HumanMaleDCS"), RaceData.BuiltIn("HumanFemaleDCS") })
                    .GroupBy(r => r.raceName).Select(g => g.First());

        /// <summary>The wardrobe recipes (slot other than "None") that the race can wear, by slot, in list order.</summary>
        internal static Dictionary<string, List<UMATextRecipe>> RecipesBySlot(RaceData race, IEnumerable<UMATextRecipe> from)
        {
            var bySlot = new Dictionary<string, List<UMATextRecipe>>();
            if (race == null) return bySlot;
            foreach (UMATextRecipe r in from)
            {
                if (r == null || string.IsNullOrEmpty(r.wardrobeSlot) || r.wardrobeSlot == "None" || !race.CanWear(r)) continue;
                if (!bySlot.TryGetValue(r.wardrobeSlot, out List<UMATextRecipe> list)) bySlot[r.wardrobeSlot] = list = new List<UMATextRecipe>();
                if (!list.Contains(r)) list.Add(r);
            }
            return bySlot;
        }
    }

    public class DynamicCharacterAvatar : UMAAvatarBase
    {
        [Flags]
        public enum LoadOptions { useDefaults = 0, loadRace = 1, loadDNA = 2, loadWardrobe = 4, loadBodyColors = 8, loadWardrobeColors = 16 }

        [Flags]
        public enum ChangeRaceOptions { useDefaults = 0, none = 1, keepDNA = 2, keepWardrobe = 4, keepBodyColors = 8 }

        /// <summary>The avatar's race by name; data is the race found for that name.</summary>
        [Serializable]
        public class RaceSetter
        {
            public string name;
            [NonSerialized] internal DynamicCharacterAvatar owner;
            [NonSerialized] RaceData _data;
            public RaceData data
            {
                get
                {
                    if (_data == null || _data.raceName != name) _data = owner != null ? owner.FindRace(name) : RaceData.BuiltIn(name);
                    return _data;
                }
                set { _data = value; if (value != null) name = value.raceName; }
            }
            public RaceData racedata => data;
        }

        public RaceSetter activeRace = new RaceSetter { name = "HumanMaleDCS" };
        /// <summary>What LoadOptions.useDefaults loads.</summary>
        public LoadOptions defaultLoadOptions = LoadOptions.loadRace | LoadOptions.loadDNA | LoadOptions.loadWardrobe | LoadOptions.loadBodyColors | LoadOptions.loadWardrobeColors;
        /// <summary>What ChangeRaceOptions.useDefaults keeps.</summary>
        public ChangeRaceOptions defaultChangeRaceOptions = ChangeRaceOptions.keepBodyColors;
        /// <summary>Whether the avatar builds itself at Start when nothing else asked for a build.</summary>
        public bool BuildCharacterEnabled = true;
        /// <summary>Stand-in for the UMA context's character system; when unset, the one active in the scene.</summary>
        public DynamicCharacterSystem characterSystem;
        /// <summary>Items worn when the avatar builds without a loaded recipe, or changes race without keeping its
        /// wardrobe (those the race can wear); they are also among its available recipes.</summary>
        public List<UMATextRecipe> preloadWardrobeRecipes = new List<UMATextRecipe>();

        [NonSerialized] readonly Dictionary<string, float> dna = new Dictionary<string, float>();
        [NonSerialized] readonly Dictionary<string, UMATextRecipe> wardrobe = new Dictionary<string, UMATextRecipe>();
        [NonSerialized] readonly Dictionary<string, OverlayColorData> characterColors = new Dictionary<string, OverlayColorData>();
        [NonSerialized] string dnaRace;
        [NonSerialized] bool buildPending, loadedOrChanged;

        // ---- race ---------------------------------------------------------------------------------------------

        DynamicCharacterSystem Library()
        {
            if (characterSystem != null) return characterSystem;
            return FindObjectOfType<DynamicCharacterSystem>();
        }

        internal RaceData FindRace(string raceName)
        {
            DynamicCharacterSystem system = Library();
            return system != null ? system.GetRace(raceName) : RaceData.BuiltIn(raceName);
        }

        RaceData Race()
        {
            activeRace.owner = this;
            RaceData race = activeRace.data;
            if (race != null && dnaRace != race.raceName) ResetDna(race, keep: true);
            return race;
        }

        void ResetDna(RaceData race, bool keep)
        {
            var old = new Dictionary<string, float>(dna);
            dna.Clear();
            if (race != null)
                foreach (string n in race.GetDnaNames()) dna[n] = keep && old.TryGetValue(n, out float v) ? v : 0.5f;
            dnaRace = race?.raceName;
        }

        public void ChangeRace(string racename, ChangeRaceOptions customChangeRaceOptions = ChangeRaceOptions.useDefaults, bool ForceChange = false)
        {
            RaceData race = FindRace(racename);
            if (race == null) { Debug.LogWarning("DynamicCharacterAvatar: no race called '" + racename + "'."); return; }
            ChangeRace(race, customChangeRaceOptions, ForceChange);
        }

        public void ChangeRace(RaceData race, ChangeRaceOptions customChangeRaceOptions = ChangeRaceOptions.useDefaults, bool ForceChange = false)
        {
            if (race == null) return;
            Race();
            if (!ForceChange && activeRace.name == race.raceName) return;
            ChangeRaceOptions o = customChangeRaceOptions == ChangeRaceOptions.useDefaults ? defaultChangeRaceOptions : customChangeRaceOptions;
            bool keepDna = (o & ChangeRaceOptions.keepDNA) != 0;
            bool keepWardrobe = (o & ChangeRaceOptions.keepWardrobe) != 0;
            bool keepBody = (o & ChangeRaceOptions.keepBodyColors) != 0;

            RaceData old = activeRace.data;
            if (!keepBody && old != null) foreach (string c in old.bodyColorNames) characterColors.Remove(c);
            activeRace.data = race;
            ResetDna(race, keepDna);
            if (keepWardrobe)
            {
                foreach (string slot in wardrobe.Keys.ToArray()) if (!race.CanWear(wardrobe[slot])) wardrobe.Remove(slot);
            }
            else
            {
                wardrobe.Clear();
                WearPreloaded(race);
            }
            loadedOrChanged = true;
            BuildCharacter();
        }

        void WearPreloaded(RaceData race)
        {
            foreach (UMATextRecipe r in preloadWardrobeRecipes)
                if (r != null && race != null && race.CanWear(r) && !string.IsNullOrEmpty(r.wardrobeSlot) && r.wardrobeSlot != "None") wardrobe[r.wardrobeSlot] = r;
        }

        // ---- wardrobe -----------------------------------------------------------------------------------------

        /// <summary>The wardrobe recipes this avatar's race can wear, by slot: the avatar's preloaded ones and the
        /// character system's.</summary>
        public Dictionary<string, List<UMATextRecipe>> AvailableRecipes
        {
            get
            {
                DynamicCharacterSystem system = Library();
                IEnumerable<UMATextRecipe> from = preloadWardrobeRecipes;
                if (system != null) from = from.Concat(system.recipes);
                return DynamicCharacterSystem.RecipesBySlot(Race(), from);
            }
        }

        /// <summary>The recipes worn, by slot.</summary>
        public Dictionary<string, UMATextRecipe> WardrobeRecipes => wardrobe;

        public void SetSlot(UMATextRecipe utr)
        {
            if (utr == null) { Debug.LogWarning("DynamicCharacterAvatar.SetSlot: no recipe."); return; }
            if (string.IsNullOrEmpty(utr.wardrobeSlot) || utr.wardrobeSlot == "None") { Debug.LogWarning("DynamicCharacterAvatar.SetSlot: recipe '" + utr.name + "' has no wardrobe slot."); return; }
            wardrobe[utr.wardrobeSlot] = utr;
        }

        public void SetSlot(string Slotname, string Recipename)
        {
            UMATextRecipe r = FindRecipe(Recipename, Slotname);
            if (r == null) { Debug.LogWarning("DynamicCharacterAvatar.SetSlot: no recipe called '" + Recipename + "' for slot " + Slotname + "."); return; }
            wardrobe[Slotname] = r;
        }

        public void ClearSlot(string ws) => wardrobe.Remove(ws);
        public void ClearSlots() => wardrobe.Clear();
        public UMATextRecipe GetWardrobeItem(string slotname) => wardrobe.TryGetValue(slotname, out UMATextRecipe r) ? r : null;
        public string GetWardrobeItemName(string slotname) => GetWardrobeItem(slotname)?.name ?? "";

        /// <summary>A recipe of that slot by name from what the avatar can reach.</summary>
        UMATextRecipe FindRecipe(string recipeName, string slot)
        {
            DynamicCharacterSystem system = Library();
            return preloadWardrobeRecipes.FirstOrDefault(x => x != null && x.name == recipeName && (slot == null || x.wardrobeSlot == slot))
                ?? system?.recipes.FirstOrDefault(x => x != null && x.name == recipeName && (slot == null || x.wardrobeSlot == slot));
        }

        // ---- DNA ----------------------------------------------------------------------------------------------

        /// <summary>The race's DNA by name; each setter writes back to this avatar.</summary>
        public Dictionary<string, DnaSetter> GetDNA()
        {
            Race();
            var setters = new Dictionary<string, DnaSetter>();
            int i = 0;
            foreach (var pair in dna) setters[pair.Key] = new DnaSetter(pair.Key, pair.Value, i++, this, "DNA");
            return setters;
        }

        internal void SetDnaValue(string dnaName, float value) { Race(); dna[dnaName] = value; }
        internal float GetDnaValue(string dnaName) { Race(); return dna.TryGetValue(dnaName, out float v) ? v : 0.5f; }

        // ---- colours ------------------------------------------------------------------------------------------

        public void SetColor(string Name, OverlayColorData colorData, bool UpdateTexture = true)
        {
            if (string.IsNullOrEmpty(Name) || colorData == null) return;
            OverlayColorData c = colorData.Duplicate();
            c.name = Name;
            characterColors[Name] = c;
        }

        /// <summary>Sets a shared colour's albedo (the metallic/roughness colour and gloss are not kept).</summary>
        public void SetColor(string SharedColorName, Color AlbedoColor, Color MetallicRoughness = default, float Gloss = 0f, bool UpdateTexture = true)
        {
            OverlayColorData c = characterColors.TryGetValue(SharedColorName ?? "", out OverlayColorData old) ? old.Duplicate() : new OverlayColorData(1) { name = SharedColorName };
            c.color = AlbedoColor;
            SetColor(SharedColorName, c, UpdateTexture);
        }

        public OverlayColorData GetColor(string Name) => Name != null && characterColors.TryGetValue(Name, out OverlayColorData c) ? c.Duplicate() : null;
        public void ClearColor(string Name) { if (Name != null) characterColors.Remove(Name); }
        public void UpdateColors(bool triggerDirty = false) { if (triggerDirty) BuildCharacter(); }

        /// <summary>The shared colours in use: the race's body colours and those of the items worn, each as set, or
        /// white where never set.</summary>
        public OverlayColorData[] CurrentSharedColors
        {
            get
            {
                var names = new List<string>();
                RaceData race = Race();
                if (race != null) names.AddRange(race.bodyColorNames);
                foreach (UMATextRecipe r in wardrobe.Values) if (r?.sharedColorNames != null) names.AddRange(r.sharedColorNames);
                return names.Where(n => !string.IsNullOrEmpty(n)).Distinct()
                            .Select(n => characterColors.TryGetValue(n, out OverlayColorData c) ? c.Duplicate() : new OverlayColorData(1) { name = n })
                            .ToArray();
            }
        }

        // ---- recipe strings -----------------------------------------------------------------------------------

        class PackedDna { public string name { get; set; } public float value { get; set; } }
        class WardrobeSettings { public string slot { get; set; } public string recipe { get; set; } }
        class PackedColor { public string name { get; set; } public float[] colors { get; set; } public float[] additive { get; set; } }
        class PackedRecipe
        {
            public string packedRecipeType { get; set; } = "DynamicCharacterAvatar";
            public string race { get; set; }
            public List<PackedDna> dna { get; set; }
            public List<WardrobeSettings> wardrobeSet { get; set; }
            public List<PackedColor> characterColors { get; set; }
        }

        static float[] Pack(Color[] colors)
        {
            if (colors == null) return new float[0];
            var f = new float[colors.Length * 4];
            for (int i = 0; i < colors.Length; i++) { f[i * 4] = colors[i].r; f[i * 4 + 1] = colors[i].g; f[i * 4 + 2] = colors[i].b; f[i * 4 + 3] = colors[i].a; }
            return f;
        }

        static Color[] Unpack(float[] f)
        {
            if (f == null) return null;
            var c = new Color[f.Length / 4];
            for (int i = 0; i < c.Length; i++) c[i] = new Color(f[i * 4], f[i * 4 + 1], f[i * 4 + 2], f[i * 4 + 3]);
            return c;
        }

        /// <summary>The avatar as a recipe string (JSON): race, DNA values, wardrobe by slot and colours.</summary>
        public string GetCurrentRecipe(bool backwardsCompatible = false)
        {
            Race();
            var packed = new PackedRecipe
            {
                race = activeRace.name,
                dna = dna.Select(p => new PackedDna { name = p.Key, value = p.Value }).ToList(),
                wardrobeSet = wardrobe.Where(p => p.Value != null).Select(p => new WardrobeSettings { slot = p.Key, recipe = p.Value.name }).ToList(),
                characterColors = characterColors.Values.Select(c => new PackedColor { name = c.name, colors = Pack(c.channelMask), additive = Pack(c.channelAdditiveMask) }).ToList(),
            };
            return JsonSerializer.Serialize(packed);
        }

        /// <summary>Loads what the options say from a recipe string that GetCurrentRecipe made, then builds. An
        /// empty or unreadable string loads nothing, and the avatar builds as it is.</summary>
        public void LoadFromRecipeString(string settingsToLoad, LoadOptions customLoadOptions = LoadOptions.useDefaults)
        {
            LoadOptions o = customLoadOptions == LoadOptions.useDefaults ? defaultLoadOptions : customLoadOptions;
            PackedRecipe packed = null;
            if (string.IsNullOrWhiteSpace(settingsToLoad)) Debug.LogWarning("DynamicCharacterAvatar.LoadFromRecipeString: the recipe string is empty.");
            else
            {
                try { packed = JsonSerializer.Deserialize<PackedRecipe>(settingsToLoad); }
                catch (JsonException e) { Debug.LogWarning("DynamicCharacterAvatar.LoadFromRecipeString: not a recipe string (" + e.Message + ")."); }
            }
            if (packed != null) Load(packed, o);
            loadedOrChanged = true;
            BuildCharacter();
        }

        /// <summary>Loads a text recipe's recipe string.</summary>
        public void LoadFromRecipe(UMARecipeBase recipe, LoadOptions customLoadOptions = LoadOptions.useDefaults)
        {
            if (recipe is UMATextRecipe t) LoadFromRecipeString(t.recipeString, customLoadOptions);
        }

        void Load(PackedRecipe packed, LoadOptions o)
        {
            RaceData race = Race();
            if ((o & LoadOptions.loadRace) != 0 && !string.IsNullOrEmpty(packed.race) && packed.race != activeRace.name)
            {
                RaceData loaded = FindRace(packed.race);
                if (loaded == null) Debug.LogWarning("DynamicCharacterAvatar.LoadFromRecipeString: no race called '" + packed.race + "'.");
                else
                {
                    activeRace.data = race = loaded;
                    ResetDna(race, keep: false);
                    foreach (string slot in wardrobe.Keys.ToArray()) if (!race.CanWear(wardrobe[slot])) wardrobe.Remove(slot);
                }
            }
            if ((o & LoadOptions.loadDNA) != 0 && packed.dna != null)
                foreach (PackedDna d in packed.dna)
                    if (d?.name != null && dna.ContainsKey(d.name)) dna[d.name] = d.value;
            if ((o & LoadOptions.loadWardrobe) != 0 && packed.wardrobeSet != null)
            {
                wardrobe.Clear();
                foreach (WardrobeSettings w in packed.wardrobeSet)
                {
                    if (string.IsNullOrEmpty(w?.slot) || string.IsNullOrEmpty(w.recipe)) continue;
                    UMATextRecipe r = FindRecipe(w.recipe, w.slot);
                    if (r == null)
                    {
                        // Not in any library the avatar reaches: keep it as a named item of that slot.
                        r = UMATextRecipe.Create(w.recipe, w.slot, race != null ? new[] { race.raceName } : new string[0]);
                    }
                    wardrobe[w.slot] = r;
                }
            }
            bool body = (o & LoadOptions.loadBodyColors) != 0, worn = (o & LoadOptions.loadWardrobeColors) != 0;
            if ((body || worn) && packed.characterColors != null)
            {
                var bodyNames = new HashSet<string>(race?.bodyColorNames ?? new List<string>());
                foreach (string n in characterColors.Keys.ToArray())
                    if (bodyNames.Contains(n) ? body : worn) characterColors.Remove(n);
                foreach (PackedColor c in packed.characterColors)
                {
                    if (string.IsNullOrEmpty(c?.name) || !(bodyNames.Contains(c.name) ? body : worn)) continue;
                    Color[] mask = Unpack(c.colors);
                    if (mask == null || mask.Length == 0) mask = new[] { Color.white };
                    Color[] add = Unpack(c.additive);
                    if (add == null || add.Length != mask.Length) { add = new Color[mask.Length]; for (int i = 0; i < add.Length; i++) add[i] = Color.clear; }
                    characterColors[c.name] = new OverlayColorData(0) { name = c.name, channelMask = mask, channelAdditiveMask = add };
                }
            }
        }

        // ---- building -----------------------------------------------------------------------------------------

        /// <summary>Asks for a build; it runs in the avatar's next Update (several asks make one build).</summary>
        public void BuildCharacter(bool RestoreDNA = true, bool skipBundleCheck = false, bool useBundleParameter = false, bool updateAtlas = true)
        {
            buildPending = true;
            if (umaData != null) umaData.dirty = true;
        }

        /// <summary>Asks for a build, as the DNA, textures or meshes changed.</summary>
        public void ForceUpdate(bool DnaDirty, bool TextureDirty = false, bool MeshDirty = false) => BuildCharacter();

        /// <summary>Whether a build has been asked for and not yet run.</summary>
        public bool BuildPending => buildPending;

        void Start()
        {
            if (buildPending || loadedOrChanged || !BuildCharacterEnabled || (umaData != null && umaData.isOfficiallyCreated)) return;
            if (wardrobe.Count == 0) WearPreloaded(Race());
            BuildCharacter();
        }

        void Update()
        {
            if (buildPending) Generate();
        }

        void OnDestroy()
        {
            if (umaData != null) CharacterDestroyed.Invoke(umaData);
        }

        void Generate()
        {
            buildPending = false;
            RaceData race = Race();
            if (umaData == null) umaData = GetComponent<UMAData>() ?? gameObject.AddComponent<UMAData>();
            CharacterBegun.Invoke(umaData);

            Animator animator = GetComponent<Animator>();
            if (animator == null) animator = gameObject.AddComponent<Animator>();
            if (animator.runtimeAnimatorController == null && animationController != null) animator.runtimeAnimatorController = animationController;
            umaData.animator = animator;

            Transform child = transform.Find("UMARenderer");
            if (child == null)
            {
                GameObject r = new GameObject("UMARenderer");
                r.transform.SetParent(transform, false);
                child = r.transform;
            }
            SkinnedMeshRenderer smr = child.GetComponent<SkinnedMeshRenderer>() ?? child.gameObject.AddComponent<SkinnedMeshRenderer>();
            umaData.renderers = new[] { smr };

            umaData.umaRecipe = new UMAData.UMARecipe
            {
                raceData = race,
                sharedColors = CurrentSharedColors,
                wardrobe = new Dictionary<string, UMATextRecipe>(wardrobe),
                dna = new Dictionary<string, float>(dna),
            };
            umaData.dirty = false;

            if (!umaData.isOfficiallyCreated)
            {
                umaData.isOfficiallyCreated = true;
                CharacterCreated.Invoke(umaData);
            }
            CharacterUpdated.Invoke(umaData);
        }
    }
}
