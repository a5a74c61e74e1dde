/*
 * Drives a UMA character-creation screen. Start loads a recipe string saved in PlayerPrefs into
 * the avatar, using load options built from the five flags. Init runs on the avatar's
 * CharacterCreated event: it caches the race name and the Animator and shows the edit button.
 * CreateMale and CreateFemale switch race and, after RandomisationDelay seconds, call
 * RandomiseAvatar, which picks wardrobe, DNA, colours and animator controller and rebuilds the
 * avatar. RandomiseAvatar therefore depends on Init having run first.
 */
using System.Collections.Generic;
using PoqXert.MessageBox;
using UMA;
using UMA.CharacterSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.SceneManagement;



public class DordevexCreateUMAMenu : MonoBehaviour {

    public bool DoLog;
    public UMA.CharacterSystem.DynamicCharacterAvatar Avatar;
    public UMA.CharacterSystem.DynamicCharacterSystem characterSystem;
    OverlayColorData[] SharedColours;
    /// <summary>
    /// Set by CreateMale and CreateFemale and read by RandomiseAvatar to choose breast DNA and the
    /// animator controller; starts false.
    /// </summary>
    bool IsFemale = false;
    string thisRace;

    public GameObject CreatePanel;
    public GameObject BottomToolbar;
    public GameObject TopToolbar;
    public GameObject EditButton;

    /// <summary>
    /// Palettes sampled by RandomiseAvatar by drawing an index from 0 up to but not including the
    /// palette length, so each needs at least one entry.
    /// </summary>
    public SharedColorTable SkinColors;
    public SharedColorTable HairColors;
    public SharedColorTable EyeColors;
    public SharedColorTable ClothingColors;
    public RuntimeAnimatorController MaleAnimatorController;
    public RuntimeAnimatorController FemaleAnimatorController;
    Animator animatorComp;

    /// <summary>
    /// Written to PlayerPrefs under "Character" only when that key is missing, so it takes effect
    /// on first run only.
    /// </summary>
    public string DefaultCharacter;
    public string exitLevelName = "Main Menu";
    public float MinAdjust = 0.2f;
    public float MaxAdjust = 0.8f;
    /// <summary>
    /// FaceMinAdjust and FaceMaxAdjust bound every facial DNA value drawn in RandomiseAvatar;
    /// MinHeight and MaxHeight bound the height value.
    /// </summary>
    public float FaceMinAdjust = 0.2f;
    public float FaceMaxAdjust = 0.8f;
    public float MinHeight = 0.5f;
    public float MaxHeight = 0.7f;
    public float RandomisationDelay = 0.5f;

    public bool _loadRace = true;
    public bool _loadDNA = true;
    public bool _loadWardrobe = true;
    public bool _loadBodyColors = true;
    public bool _loadWardrobeColors = true;

    public bool LoadRace
    {
        get { return _loadRace; }
        set { _loadRace = value; }
    }
    public bool LoadDNA
    {
        get { return _loadDNA; }
        set { _loadDNA = value; }
    }
    public bool LoadWardrobe
    {
        get { return _loadWardrobe; }
        set { _loadWardrobe = value; }
    }
    public bool LoadBodyColors
    {
        get { return _loadBodyColors; }
        set { _loadBodyColors = value; }
    }
    public bool LoadWardrobeColors
    {
        get { return _loadWardrobeColors; }
        set { _loadWardrobeColors = value; }
    }

    /// <summary>
    /// With no avatar assigned this returns early, so Init is never registered, nothing is loaded
    /// and the edit button is left as it was.
    /// </summary>
    public void Start()
    {
        // check the Avatar has been assigned!
        if (Avatar == null)
        {
            return;
        }

        //Add a callback for "Character Created" to listen for when the Avatar completes his first load
        Avatar.CharacterCreated.AddListener(Init);

        //Load our default character (found in Resources) and create our Avatar character
        //Note: We can pick and choose what we want to load from the recipe
        UMA.CharacterSystem.DynamicCharacterAvatar.LoadOptions loadOptions = UMA.CharacterSystem.DynamicCharacterAvatar.LoadOptions.useDefaults;
        // Each set flag is OR'd into the options; with all five false they stay at useDefaults.
        // The final AND with all bits set leaves the value unchanged.
        if (_loadRace || _loadDNA || _loadWardrobe || _loadBodyColors || _loadWardrobeColors)
        {
            if (_loadRace)
            {
                loadOptions |= UMA.CharacterSystem.DynamicCharacterAvatar.LoadOptions.loadRace;
            }
            if (_loadDNA)
            {
                loadOptions |= UMA.CharacterSystem.DynamicCharacterAvatar.LoadOptions.loadDNA;
            }
            if (_loadWardrobe)
            {
                loadOptions |= UMA.CharacterSystem.DynamicCharacterAvatar.LoadOptions.loadWardrobe;
            }
            if (_loadBodyColors)
            {
                loadOptions |= UMA.CharacterSystem.DynamicCharacterAvatar.LoadOptions.loadBodyColors;
            }
            if (_loadWardrobeColors)
            {
                loadOptions |= UMA.CharacterSystem.DynamicCharacterAvatar.LoadOptions.loadWardrobeColors;
            }
            loadOptions &= (UMA.CharacterSystem.DynamicCharacterAvatar.LoadOptions)(-1);
        }


        // Seeds the saved recipe on first run, so the GetString below finds a stored value.
        if (!PlayerPrefs.HasKey("Character")) {
            PlayerPrefs.SetString("Character", DefaultCharacter);
        }

        Avatar.LoadFromRecipeString(PlayerPrefs.GetString("Character"), loadOptions);

    }

    //This is a callback we attached to "Character Created" from Avatar back in Start()
    public void Init(UMA.UMAData umaData)
    {
        //Let's remove the callback we attached to Avatar.CharacterCreated earlier
        Avatar.CharacterCreated.RemoveListener(Init);
        // Because the listener was removed above, later CharacterCreated events do not call Init
        // again.
        thisRace = Avatar.activeRace.name;

        EditButton.SetActive(true);

        // animatorComp stays null until this line runs, and RandomiseAvatar dereferences it, so
        // randomising must wait until the avatar has first been created.
        animatorComp = Avatar.gameObject.GetComponent<Animator>();


    }


    /// <summary>
    /// IsFemale is set right away, but RandomiseAvatar runs through vp_Timer RandomisationDelay
    /// seconds later, so it sees the new sex. CreateFemale follows the same sequence with the
    /// female race.
    /// </summary>
    public void CreateMale()
    {
        //Change Race
        Avatar.ChangeRace("HumanMaleDCS", DynamicCharacterAvatar.ChangeRaceOptions.useDefaults);
        IsFemale = false;

        vp_Timer.In(RandomisationDelay, RandomiseAvatar);
    }


    public void CreateFemale()
    {
        //Change Race
        Avatar.ChangeRace("HumanFemaleDCS", DynamicCharacterAvatar.ChangeRaceOptions.useDefaults);
        IsFemale = true;
        vp_Timer.In(RandomisationDelay, RandomiseAvatar);
    }


    /// <summary>
    /// Deactivating this menu's own GameObject also stops this component's updates until something
    /// reactivates it.
    /// </summary>
    public void EditCharacter() {
        TopToolbar.SetActive(true);
        BottomToolbar.SetActive(true);
        this.gameObject.SetActive(false);
    }




	/// <summary>
	/// Works in passes on the current race: wardrobe slots, body DNA, facial and height DNA, then
	/// colours, and finally a rebuild. Every DNA name used must exist in the dictionary returned by
	/// GetDNA, or the indexer throws KeyNotFoundException.
	/// </summary>
	public void RandomiseAvatar()
	{
		if (DoLog) {
			Debug.Log ("Begin Randomising Avatar");
		}

        Dictionary<string, List<UMA.UMATextRecipe>> recipes = Avatar.AvailableRecipes;
        foreach (string category in recipes.Keys)
        {
            int numrecipes = recipes[category].Count;
            if (numrecipes > 0)
            {
                int minIndex = -1;
                //Knickers and Socks are forced in the Editor, so by using Legs, we cant select those forced items.
                //Therefore we have to allow the sets to have no Legs items.
                if (category == "Legs")
                    minIndex = 0;
                // The integer Range excludes its upper bound. With 3 recipes and minIndex -1 the
                // draw is one of -1, 0, 1 or 2, so a quarter of the time the slot is cleared. For
                // Legs minIndex is 0, so a Legs recipe is always set.
                int randomindex = UnityEngine.Random.Range(minIndex, numrecipes);
                if (randomindex == -1)
                {
                    Avatar.ClearSlot(category);
                }
                else
                {
                    Avatar.SetSlot(recipes[category][randomindex]);
                }
            }
        }

        Dictionary<string, UMA.CharacterSystem.DnaSetter> dna = Avatar.GetDNA();
       
        // Range(0, 2) gives 0 or 1, choosing with equal odds between a weight-driven build and a
        // muscle-driven build.
        int randomBody = Random.Range(0,2);

        if (randomBody == 0)
        {
            // One value drives belly, both weights and, for males, breastSize. The waist gets the
            // same value clamped to 0.4..1, so 0.25 gives a waist of 0.4 while 0.7 stays 0.7.
            float randomBelly = Random.Range(0, 1f);
            dna["belly"].Set(randomBelly);
            dna["waist"].Set(Mathf.Clamp(randomBelly,0.4f, 1f));
            dna["upperWeight"].Set(randomBelly);
            dna["lowerWeight"].Set(randomBelly);
            if (IsFemale == false)
            {
                dna["breastSize"].Set(randomBelly);
            }

        }
        else {
            // One value from 0 to 0.8 drives upper muscle, lower muscle and arm width together.
            float randomBodyType = UnityEngine.Random.Range(0, 0.8f);

            dna["upperMuscle"].Set(randomBodyType);
            dna["lowerMuscle"].Set(randomBodyType);
            dna["armWidth"].Set(randomBodyType);
        }



        if (IsFemale)
        {
            // Females get breastSize in 0..0.5 and cleavage in 0.45..0.55.
            dna["breastSize"].Set(UnityEngine.Random.Range(0, 0.5f));
            dna["breastCleavage"].Set(UnityEngine.Random.Range(0.45f, 0.55f));

            animatorComp.runtimeAnimatorController = FemaleAnimatorController;
        }
        else {
            animatorComp.runtimeAnimatorController = MaleAnimatorController;
        }


        // Each facial value is an independent float draw that includes both ends, from 0.2 to 0.8
        // with the defaults. Height uses its own range, 0.5 to 0.7 by default.
        dna["earsSize"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["earsPosition"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["earsRotation"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));

        dna["noseSize"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["noseCurve"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["noseWidth"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["noseInclination"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["nosePosition"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["nosePronounced"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["noseFlatten"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));

        dna["chinSize"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["chinPronounced"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["chinPosition"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["mandibleSize"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["jawsSize"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["jawsPosition"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));

        dna["cheekSize"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["cheekPosition"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["lowCheekPronounced"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["lowCheekPosition"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));

        dna["foreheadSize"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["foreheadPosition"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));

        dna["lipsSize"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["mouthSize"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));

        dna["eyeRotation"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));
        dna["eyeSize"].Set(UnityEngine.Random.Range(FaceMinAdjust, FaceMaxAdjust));

        dna["height"].Set(UnityEngine.Random.Range(MinHeight, MaxHeight));

        //Randomise Colours
        {
            int hairColor = UnityEngine.Random.Range(0, HairColors.colors.Length);
            int skinColor = UnityEngine.Random.Range(0, SkinColors.colors.Length);
            int eyeColor = UnityEngine.Random.Range(0, EyeColors.colors.Length);

            Avatar.SetColor("Hair", HairColors.colors[hairColor]);
			Avatar.SetColor("Skin", SkinColors.colors[skinColor], true);
            Avatar.SetColor("Eyes", EyeColors.colors[eyeColor], true);

            // Shared colours are read only after Hair, Skin and Eyes are set. Those three are
            // skipped in the loop, so they keep the values just chosen, and every other shared
            // colour gets its own random clothing colour.
            SharedColours = Avatar.CurrentSharedColors;

            for (int i = 0; i < SharedColours.Length; i++)
            {
                string Shared = SharedColours[i].name;
                int randindex = UnityEngine.Random.Range(0, ClothingColors.colors.Length);

                if (Shared != "Skin" && Shared != "Hair" && Shared != "Eyes")
                {
                    Avatar.SetColor(Shared, ClothingColors.colors[randindex]);
                }

            }

            //Build Character
            Avatar.BuildCharacter(updateAtlas: true);
            // The rebuild with atlas update, followed by a forced update, applies the new slots,
            // DNA and colours together.
            Avatar.ForceUpdate(true, true, true);

        }
    }



    /// <summary>
    /// The scene named by exitLevelName, Main Menu by default, must be in the build's scene list
    /// for LoadScene to find it.
    /// </summary>
    public void Exit() {
        SceneManager.LoadScene(exitLevelName);
    }

}
