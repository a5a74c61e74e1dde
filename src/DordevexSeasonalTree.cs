/*
 * After delay seconds, swaps the active tree variant once to match the shared season. It only ever
 * hides SummerTree and shows one other variant, so SummerTree must start active and the rest
 * hidden. Summer leaves the scene unchanged.
 */
using UnityEngine;

public class DordevexSeasonalTree : MonoBehaviour
{
    public GameObject SpringTree;
    public GameObject SummerTree;
    public GameObject FallTree;
    public GameObject WinterTree;
    public bool CanSnow = true;
    public float delay = 1;

    void Start()
    {
        vp_Timer.In(delay, DoSeasonalTrees);
    }

    private void DoSeasonalTrees()
    {
        if (DordevexRandomWeather.season == DordevexRandomWeather.Season.Autumn)
        {
            SummerTree.SetActive(false);
            FallTree.SetActive(true);
        }
        else if (DordevexRandomWeather.season == DordevexRandomWeather.Season.Winter && CanSnow)
        {
            SummerTree.SetActive(false);
            WinterTree.SetActive(true);
        }
        else if (DordevexRandomWeather.season == DordevexRandomWeather.Season.Spring)
        {
            SummerTree.SetActive(false);
            SpringTree.SetActive(true);
        }
    }
}
