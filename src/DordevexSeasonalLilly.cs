/*
 * After delay seconds, destroys this object if the shared season is Winter; the check runs once,
 * so later season changes have no effect.
 */
using UnityEngine;

public class DordevexSeasonalLilly : MonoBehaviour
{
    public float delay = 1;

    void Start()
    {
        vp_Timer.In(delay, Seasonal);
    }

    private void Seasonal()
    {
        if (DordevexRandomWeather.season == DordevexRandomWeather.Season.Winter)
        {
            Destroy(gameObject);
        }
    }
}
