/*
 * Picks a shared material for every listed renderer from the current quality level. When snow is
 * allowed, it checks the season after a delay and swaps in a winter material if it is winter.
 * Start does the quality swap and stores the level, which DoSeasonalMaterial then uses to choose
 * between the high and low winter materials.
 */
using UnityEngine;

public class DordevexMaterialQuality : MonoBehaviour
{
    public MeshRenderer[] ObjectsToSwapMaterials;

    public Material LowMaterial;
    public Material MedMaterial;
    public Material HighMaterial;
    public Material WinterMaterial;
    public Material LowWinterMaterial;

    /// <summary>
    /// Kept from Start so the later winter swap can tell the highest level from the rest.
    /// </summary>
    public int qualityLevel;

    public bool CanSnow = true;
    public float delay = 1f;

    // Use this for initialization
    void Start ()
    {
        // Quality 0 = Low
        // Quality 1 = Medium
        // Quality 2 = High

        // Get Quality level
        qualityLevel = QualitySettings.GetQualityLevel();

        // Only levels 0, 1 and 2 are handled; any other level leaves the renderers' existing
        // materials.
        if (qualityLevel == 0)
        {
            // Swap Material
            for (int i = 0; i < ObjectsToSwapMaterials.Length; i++)
            {
                // sharedMaterial swaps the material asset on each renderer without creating a
                // per-renderer instance.
                ObjectsToSwapMaterials[i].sharedMaterial = LowMaterial;
            }

        }
        else if (qualityLevel == 1)
        {
            // Swap Material
            for (int i = 0; i < ObjectsToSwapMaterials.Length; i++)
            {
                ObjectsToSwapMaterials[i].sharedMaterial = MedMaterial;
            }

        }
        else if (qualityLevel == 2)
        {
            // Swap Material
            for (int i = 0; i < ObjectsToSwapMaterials.Length; i++)
            {
                ObjectsToSwapMaterials[i].sharedMaterial = HighMaterial;
            }

        }

        // The delay means the season is read later than Start; nothing here sets the season.
        if (CanSnow == true)
        {
            // Delay Snow Effect
            vp_Timer.In(delay, DoSeasonalMaterial);
        }
    }

   


    void DoSeasonalMaterial()
    {
        if (DordevexRandomWeather.season == DordevexRandomWeather.Season.Winter)
        {
            // Swap Material
            for (int i = 0; i < ObjectsToSwapMaterials.Length; i++)
            {
                // Level 2 gets WinterMaterial; levels 0, 1 and any other level get
                // LowWinterMaterial.
                if (qualityLevel == 2)
                {
                    // Best material winter
                    ObjectsToSwapMaterials[i].sharedMaterial = WinterMaterial;
                }
                else
                { 
                    ObjectsToSwapMaterials[i].sharedMaterial = LowWinterMaterial; 
                }
            }
        }


    }
}
