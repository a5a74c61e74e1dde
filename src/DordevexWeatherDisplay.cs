/*
 * Each frame, updates UI text with a temperature and with the date and time of the TOD_Sky found
 * at Start. Temperature is read as Fahrenheit and converted to a Celsius string, which is the only
 * one shown. HideAll lets callers clear every weather icon except LiveIcon.
 */
using UnityEngine;
using UnityEngine.UI;

public class DordevexWeatherDisplay : MonoBehaviour
{
    TOD_Sky sky;
    public float Temperature;
    public Text TemperatureText;
    public Text TimeText;
    public Text DateText;

    [Header("Icons")]
    public GameObject OvercastImage;
    public GameObject CloudyImage;
    public GameObject PartCloudImage;
    public GameObject RainImage;
    public GameObject SnowImage;
    public GameObject SunImage;
    public GameObject WindImage;
    public GameObject WindRainImage;
    public GameObject StormImage;
    public GameObject LiveIcon;


    public string Celsius;
    public string Fahrenheit;




    void Start()
    {
        sky = FindObjectOfType<TOD_Sky>();

    }

    void Update()
    {
        calculateTempDisplay();
     
        TemperatureText.text = Celsius;
        DateText.text = string.Format("{0} {1} {2}", sky.Cycle.DateTime.Day, sky.Cycle.DateTime.ToString("MMMM"), sky.Cycle.DateTime.Year);
        TimeText.text = sky.Cycle.DateTime.ToLongTimeString();
    }

    public void HideAll()
    {
        OvercastImage.SetActive(false);
        CloudyImage.SetActive(false);
        PartCloudImage.SetActive(false);
        RainImage.SetActive(false);
        SnowImage.SetActive(false);
        SunImage.SetActive(false);
        WindImage.SetActive(false);
        WindRainImage.SetActive(false);
        StormImage.SetActive(false);
    }

    void calculateTempDisplay()
    {
        Fahrenheit = string.Format("{0:#.0} ºF", Temperature);
        // This is an approximate conversion: 70 gives (70 - 30) / 2 = 20.0 ºC. The #.0 format
        // drops a leading zero, so 0.5 shows as .5.
        Celsius = string.Format("{0:#.0} ºC", ((Temperature - 30f) / 2));
    }
}
