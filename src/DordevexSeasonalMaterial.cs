/*
 * After delay seconds, swaps this object's MeshRenderer shared material to WinterMaterial if the
 * shared season is Winter. The check runs once and never reverts, and CanSnow false skips
 * scheduling it.
 */
using UnityEngine;

public class DordevexSeasonalMaterial : MonoBehaviour
{
    public Material WinterMaterial;
    private MeshRenderer Renderer;

    public bool CanSnow = true;
    public float delay = 1;


    void Start()
    {
        Renderer = GetComponent<MeshRenderer>();

        if (CanSnow)
        {
            vp_Timer.In(delay, DoSeasonal);
        }
    }

    private void DoSeasonal()
    {
        if (DordevexRandomWeather.season == DordevexRandomWeather.Season.Winter)
        {
            Renderer.sharedMaterial = WinterMaterial;
        }
    }
}
