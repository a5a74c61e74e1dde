/*
 * During Awake, hands this scene's rain, snow and wet-lens objects to the DordevexRandomWeather
 * instance, overwriting its references. If no instance is found, only an error is logged. Because
 * this runs in Awake, the weather script must already be in a loaded scene.
 */
using UnityEngine;

public class DordevexSendWeatherParticles : MonoBehaviour
{
    public GameObject RainGameObject;
    public GameObject SnowGameObject;
    public GameObject WetLensEffect;
    private DordevexRandomWeather weatherScript;

    private void Awake()
    {
        weatherScript = FindObjectOfType<DordevexRandomWeather>();

        if (weatherScript != null)
        {
            weatherScript.RainGameObject = RainGameObject;
            weatherScript.SnowGameObject = SnowGameObject;
            weatherScript.WetLensEffect = WetLensEffect;
        }
        else
        {
            Debug.LogError("Error: No DordevexRandomWeather script found in scene.");
        }
    }
}
