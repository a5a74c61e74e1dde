// Stand-in for UMA (Unity Multipurpose Avatar), its core types: the built character (UMAData) and its event, overlay
// colours and shared colour tables, races and the text recipes that are wardrobe items. UMA is a renderer; this draws
// nothing and keeps only what scripts set and read. The avatar itself is in DynamicCharacterAvatar.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace UMA
{
    /// <summary>The built character, a component that the avatar adds to its object at its first build.</summary>
    public class UMAData : MonoBehaviour
    {
        /// <summary>What the last build was made of.</summary>
        public class UMARecipe
        {
            public RaceData raceData;
            public OverlayColorData[] sharedColors = new OverlayColorData[0];
            /// <summary>Stand-in: the wardrobe recipes worn, by slot.</summary>
            public Dictionary<string, UMATextRecipe> wardrobe = new Dictionary<string, UMATextRecipe>();
            /// <summary>Stand-in: the DNA values by name.</summary>
            public Dictionary<string, float> dna = new Dictionary<string, float>();
        }

        public Animator animator;
        public UMARecipe umaRecipe = new UMARecipe();
        /// <summary>Set when the first build completes (CharacterCreated has been raised).</summary>
        public bool isOfficiallyCreated;
        /// <summary>Set when a build is asked for and not yet done.</summary>
        public bool dirty;
        [NonSerialized] internal SkinnedMeshRenderer[] renderers = new SkinnedMeshRenderer[0];

        public int rendererCount => renderers.Length;
        public SkinnedMeshRenderer GetRenderer(int index) => index >= 0 && index < renderers.Length ? renderers[index] : null;
        public SkinnedMeshRenderer[] GetRenderers() => (SkinnedMeshRenderer[])renderers.Clone();
    }

    [Serializable]
    public class UMADataEvent : UnityEvent<UMAData> { }

    /// <summary>A colour of an overlay: one colour per texture channel (the first is the albedo) and additive ones.
    /// A named one is shared: every overlay that uses the name takes it.</summary>
    [Serializable]
    public class OverlayColorData
    {
        public const string UNSHARED = "-";
        public string name;
        public Color[] channelMask;
        public Color[] channelAdditiveMask;

        public OverlayColorData() : this(1) { }
        public OverlayColorData(int channels)
        {
            channelMask = new Color[Math.Max(1, channels)];
            channelAdditiveMask = new Color[channelMask.Length];
            for (int i = 0; i < channelMask.Length; i++) { channelMask[i] = Color.white; channelAdditiveMask[i] = Color.clear; }
        }

        /// <summary>The albedo colour (the first channel).</summary>
        public Color color
        {
            get { return channelMask != null && channelMask.Length > 0 ? channelMask[0] : Color.white; }
            set { if (channelMask == null || channelMask.Length == 0) channelMask = new Color[1]; channelMask[0] = value; }
        }
        public int channelCount => channelMask?.Length ?? 0;
        public bool HasName() => !string.IsNullOrEmpty(name);
        public bool IsASharedColor => HasName() && name != UNSHARED;

        public OverlayColorData Duplicate()
        {
            return new OverlayColorData(0)
            {
                name = name,
                channelMask = (Color[])(channelMask ?? new[] { Color.white }).Clone(),
                channelAdditiveMask = (Color[])(channelAdditiveMask ?? new Color[channelMask?.Length ?? 1]).Clone(),
            };
        }
        public void AssignTo(OverlayColorData dest)
        {
            dest.name = name;
            dest.channelMask = (Color[])channelMask.Clone();
            dest.channelAdditiveMask = (Color[])channelAdditiveMask.Clone();
        }
        public void AssignFrom(OverlayColorData src) => src.AssignTo(this);

        public override string ToString() => (name ?? "") + " " + color;
    }

    /// <summary>A table of colours to pick from (skin tones, hair colours and so on).</summary>
    public class SharedColorTable : ScriptableObject
    {
        public string sharedColorName;
        public int channelCount = 1;
        public OverlayColorData[] colors = new OverlayColorData[0];
    }

    /// <summary>A race: its name, the wardrobe slots its items go in, the races whose items it can wear, its DNA
    /// names and the shared colours of its body.</summary>
    public class RaceData : ScriptableObject
    {
        public string raceName;
        public UMARecipeBase baseRaceRecipe;
        public List<string> wardrobeSlots = new List<string>(DefaultWardrobeSlots);
        public List<string> backwardsCompatibleWith = new List<string>();
        /// <summary>Stand-in (the real race has DNA converters): the DNA names an avatar of this race has; the
        /// humanoid DNA when empty.</summary>
        public List<string> dnaNames = new List<string>();
        /// <summary>Stand-in (the real race has them in its base recipe): the shared colours of the body.</summary>
        public List<string> bodyColorNames = new List<string> { "Skin", "Hair", "Eyes" };

        public static readonly string[] DefaultWardrobeSlots =
            { "None", "Face", "Hair", "Complexion", "Eyebrows", "Beard", "Ears", "Helmet", "Shoulders", "Chest", "Arms", "Hands", "Waist", "Legs", "Feet" };

        /// <summary>The humanoid DNA (UMADnaHumanoid's values).</summary>
        public static readonly string[] HumanoidDna =
        {
            "height", "headSize", "headWidth", "neckThickness", "armLength", "forearmLength", "armWidth", "forearmWidth",
            "handsSize", "feetSize", "legSeparation", "upperMuscle", "lowerMuscle", "upperWeight", "lowerWeight", "legsSize",
            "belly", "waist", "gluteusSize", "earsSize", "earsPosition", "earsRotation", "noseSize", "noseCurve", "noseWidth",
            "noseInclination", "nosePosition", "nosePronounced", "noseFlatten", "chinSize", "chinPronounced", "chinPosition",
            "mandibleSize", "jawsSize", "jawsPosition", "cheekSize", "cheekPosition", "lowCheekPronounced", "lowCheekPosition",
            "foreheadSize", "foreheadPosition", "lipsSize", "mouthSize", "eyeRotation", "eyeSize", "breastSize",
        };

        public IList<string> GetDnaNames() => dnaNames != null && dnaNames.Count > 0 ? (IList<string>)dnaNames : HumanoidDna;

        public bool IsCrossCompatibleWith(string race) => backwardsCompatibleWith != null && backwardsCompatibleWith.Contains(race);

        /// <summary>Whether an avatar of this race can wear the recipe: the recipe names the race or one it is
        /// compatible with, or names no race at all.</summary>
        public bool CanWear(UMATextRecipe recipe)
        {
            if (recipe == null) return false;
            if (recipe.compatibleRaces == null || recipe.compatibleRaces.Count == 0) return true;
            return recipe.compatibleRaces.Contains(raceName) || recipe.compatibleRaces.Any(IsCrossCompatibleWith);
        }

        static readonly Dictionary<string, RaceData> builtIn = new Dictionary<string, RaceData>();

        /// <summary>The races UMA ships, for when no character system in the scene names them: HumanMaleDCS, and
        /// HumanFemaleDCS whose DNA also has breastCleavage.</summary>
        public static RaceData BuiltIn(string name)
        {
            if (name == null) return null;
            if (builtIn.TryGetValue(name, out RaceData r)) return r;
            if (name != "HumanMaleDCS" && name != "HumanFemaleDCS") return null;
            r = CreateInstance<RaceData>();
            r.name = r.raceName = name;
            r.dnaNames = new List<string>(HumanoidDna);
            if (name == "HumanFemaleDCS") r.dnaNames.Add("breastCleavage");
            builtIn[name] = r;
            return r;
        }
    }

    public abstract class UMARecipeBase : ScriptableObject { }

    /// <summary>A recipe kept as text. The wardrobe items are these: each names its wardrobe slot, the races that
    /// can wear it and (stand-in field) the shared colours it brings.</summary>
    public class UMATextRecipe : UMARecipeBase
    {
        public string recipeString = "";
        /// <summary>"Standard", "Wardrobe", "DynamicCharacterAvatar" or "WardrobeCollection".</summary>
        public string recipeType = "Standard";
        public string wardrobeSlot = "None";
        public List<string> compatibleRaces = new List<string>();
        public List<string> Hides = new List<string>();
        public List<string> suppressWardrobeSlots = new List<string>();
        public string DisplayValue = "";
        /// <summary>Stand-in (the real one has them in its recipe string): the shared colours the item uses.</summary>
        public List<string> sharedColorNames = new List<string>();

        /// <summary>Makes a wardrobe item in code.</summary>
        public static T Create<T>(string name, string slot, params string[] races) where T : UMATextRecipe
        {
            T r = CreateInstance<T>();
            r.name = name;
            r.wardrobeSlot = slot;
            r.recipeType = "Wardrobe";
            r.compatibleRaces = new List<string>(races);
            return r;
        }
        public static UMATextRecipe Create(string name, string slot, params string[] races) => Create<UMATextRecipe>(name, slot, races);
    }

    public class UMAWardrobeRecipe : UMATextRecipe
    {
        public UMAWardrobeRecipe() { recipeType = "Wardrobe"; }
    }

    /// <summary>The base of the avatars: the built character, the animator controller it starts with and the
    /// build events.</summary>
    public abstract class UMAAvatarBase : MonoBehaviour
    {
        public UMAData umaData;
        public RuntimeAnimatorController animationController;
        /// <summary>Raised when a build starts.</summary>
        public UMADataEvent CharacterBegun = new UMADataEvent();
        /// <summary>Raised once, when the first build is done.</summary>
        public UMADataEvent CharacterCreated = new UMADataEvent();
        /// <summary>Raised when each build is done (the first one too, after CharacterCreated).</summary>
        public UMADataEvent CharacterUpdated = new UMADataEvent();
        public UMADataEvent CharacterDestroyed = new UMADataEvent();
    }
}
