/*
 * Builds the UMA avatar on this GameObject from a recipe string: the one saved under the
 * "Character" PlayerPrefs key, or DefaultCharacter when none is saved. This runs at Start when
 * SpawnAtStart is set, or whenever LoadUMA is called. If a holding-fish controller is assigned, it
 * replaces the animator's controller after a short timer.
 */
using UnityEngine;
using UMA.CharacterSystem;
using UMA;

public class DordevexLoadUMA : MonoBehaviour
{
    public string DefaultCharacter;

    DynamicCharacterAvatar Avatar;

    public bool SpawnAtStart;
    public RuntimeAnimatorController HoldingFishAnimatorController;

    public Animator animatorComp;
    public float SetControllerDelay = 0.1f;



    // Use this for initialization
    void Start ()
    {
        if(SpawnAtStart == true)
        LoadUMA();

    }

    public void LoadUMA()
    {

        Avatar = GetComponent<DynamicCharacterAvatar>();

        // An animator set in the Inspector takes priority; otherwise the one on the avatar's
        // GameObject is used.
        if (animatorComp == null)
        {
            animatorComp = Avatar.gameObject.GetComponent<Animator>();
        }

        // Load saved character
        if (PlayerPrefs.HasKey("Character") == true)
        {
            var load = DynamicCharacterAvatar.LoadOptions.useDefaults;
            Avatar.LoadFromRecipeString(PlayerPrefs.GetString("Character"), load);
        }
        else
        { 
            // Load Defaults
         var load = DynamicCharacterAvatar.LoadOptions.useDefaults;
        Avatar.LoadFromRecipeString(DefaultCharacter, load);
        }

        // The swap waits SetControllerDelay seconds (0.1 by default) on a vp_Timer, so it runs
        // later than the recipe load.
        if (HoldingFishAnimatorController != null)
        {
            vp_Timer.In(SetControllerDelay, SetAnimController);
        }
    
    }

    void SetAnimController()
    {
        animatorComp.runtimeAnimatorController = HoldingFishAnimatorController;
    }
}
