/*
 * Chooses the water surface's material once at Start from a saved PlayerPrefs flag. The value 1
 * selects the high-quality material and activates the reflection probe. Any other value, including
 * an unset key that reads as 0, selects the low-quality material. Each path then writes its tint
 * and tiling into the chosen shared material.
 */
using UnityEngine;

public class DordevexWaterQuality : MonoBehaviour
{
    public string key = "AdvancedWater";
    public Color LowWaterTint;
    public Color HighWaterTint;
    public Material LowQualityMaterial;
    public Material HighQualityMaterial;
    public float TilingScale = 12;
    public float LowQualityTilingScale = 12;
    public GameObject _ReflectionProbe;

    private MeshRenderer renderer;

    void Start()
    {
        renderer = GetComponent<MeshRenderer>();
        if (PlayerPrefs.GetInt(key) == 1) {
            SetHighQuality();
        } else {
            SetLowQuality();
        }
    }

    void SetHighQuality(){
        _ReflectionProbe.SetActive(true);
        renderer.sharedMaterial = HighQualityMaterial;
        renderer.sharedMaterial.SetColor("_WaterColor", HighWaterTint);
        renderer.sharedMaterial.SetFloat("_Tiling", TilingScale);
    }

    void SetLowQuality(){
        renderer.sharedMaterial = LowQualityMaterial;
        renderer.sharedMaterial.SetColor("_Water_Colour", LowWaterTint);
        renderer.sharedMaterial.SetFloat("_Water_2_Scale", LowQualityTilingScale);
        // The second layer tiles at twice the scale, so 12 gives 24.
        renderer.sharedMaterial.SetFloat("_Water_Scale", LowQualityTilingScale * 2);
        
    }
}
