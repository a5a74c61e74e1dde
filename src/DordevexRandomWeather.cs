/*
 * Drives the Time of Day sky's clouds and atmosphere, the rain and snow objects, the wind and the
 * weather display, using either live OpenWeatherMap data or random rolls. Start reads the
 * "StartTime" preference. "0,0" starts GetRealWeather, which parses the XML reply, reshapes the
 * TimeDifferences temperature curve around the fetched temperature, applies the result in
 * SetRealValues and refetches on a timer. Any other value sets the chosen month and hour and rolls
 * weather in SetWeather, which reschedules itself. Update reads the reshaped curve every frame to
 * feed the display temperature. The season is stored in a static field shared by all instances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using System.Xml;
using System.Globalization;
using System;

public class DordevexRandomWeather : MonoBehaviour
{
    public bool DoLog = false;
    public bool UseWetLens = false;
    public bool UseRealWeatherData = true;

   

    [UnityEngine.Space(10)]
    public string OpenWeatherMapAppId = "YOUR_OPENWEATHERMAP_APP_ID";

    /// <summary>
    /// Copied from the sky's world settings in Start and sent as the request coordinates.
    /// </summary>
    public float latitude;
    public float longitude;
    public GameObject RainGameObject;
    public GameObject SnowGameObject;
    public GameObject WetLensEffect;

    public WindZone windZone;
    public AnimationCurve WindZoneCurve;

    /// <summary>
    /// Parsed from the weather reply. RealTemp is in kelvin and RealCTemp and RealFTemp are derived
    /// from it. The simulated path fills RealFTemp instead.
    /// </summary>
    public string RealWeather;
    public int RealWeatherNumber;
    public float RealTemp;
    public float RealFTemp;
    public float RealCTemp;
    /// <summary>
    /// Refreshed by Update from the reshaped curve, in Fahrenheit and Celsius.
    /// </summary>
    public float CalculatedRealTemp;
    public float CalculatedCRealTemp;

    public string RealCloud;
    public int RealWindDirection;
    public float RealWindStrength;

    /// <summary>
    /// Percentage of each shifted key value that is taken off when the curve is reshaped in
    /// CalculateTempsOverTime.
    /// </summary>
    public float PercentAdjust = 10;

    public enum Season
    {
        Winter,
        Spring,
        Summer,
        Autumn
    }

    [Header("Gathered Data")]

    public static Season season = Season.Summer;

    [Header("Processed Data")]

    public int CloudChoice;
    public int SkyChoice;
    /// <summary>
    /// True until the first weather is applied. That first weather has a fade time of zero and, in
    /// simulated mode, also seeds the fake temperature.
    /// </summary>
    private bool firstRun = true;

    public int waitTime;

    /// <summary>
    /// Weights handed to RandFuncs.Sample to pick SkyChoice. Index 0 gives a clear sky and index 1
    /// a storm with rain.
    /// </summary>
    public float[] AtmosOdds = new float[] { 0.8f, 0.4f };

    [Header("Temperature Curves")]
    public AnimationCurve AveragesHigh;
    public AnimationCurve AveragesLow;
    /// <summary>
    /// Daily temperature curve over minutes of the day, 0 to 1440. It needs at least six keys,
    /// which SetKeys pins to fixed times.
    /// </summary>
    public AnimationCurve TimeDifferences;
    /// <summary>
    /// ks is the working copy of the keys being shifted. startingKeyframes is the snapshot taken on
    /// the first SetKeys call, so every reshape starts from the authored values.
    /// </summary>
    Keyframe[] ks;
    Keyframe[] startingKeyframes;

    TOD_WeatherManager weatherManager;
    DordevexWeatherDisplay WeatherDisplay;
    TOD_Sky Sky;
    TOD_Animation CloudAnimation;
    TOD_Time todTime;

    private bool UsingRealWeather;

    public float minutes;

    string TimeSettings;

    [ReadOnly]
    public string[] timeValues; //Contains user set month and hour

    [ReadOnly]
    public int day;
    [ReadOnly]
    public int month;
    [ReadOnly]
    public int hour;
    

    public Texture WinterLut;
    public Texture SpringLut;
    public Texture SummerLut;
    public Texture AutumnLut;

    public float WinterGlobalDensity = 0.01f;
    public float SpringGlobalDensity = 0.004f;
    public float SummerGlobalDensity = 0.003f;
    public float AutumnGlobalDensity = 0.004f;



    // Use this for initialization 
    void Start()
    {
        // A stored "Wet Lens" value of 1 enables the rain lens effect; a missing key reads as 0
        // and disables it.
        if (PlayerPrefs.GetInt("Wet Lens") == 1) UseWetLens = true;
        else UseWetLens = false;

        // Read as "month,hour". A 0 in either slot means that part comes from the device clock,
        // and "0,0" selects live weather.
        TimeSettings = PlayerPrefs.GetString("StartTime");
        timeValues = TimeSettings.Split(',');


        // Takes the key snapshot and pins the key times before any temperature is applied.
        SetKeys();

        weatherManager = GetComponent<TOD_WeatherManager>();
        WeatherDisplay = FindObjectOfType<DordevexWeatherDisplay>();
        windZone = FindObjectOfType<WindZone>();
        Sky = GetComponent<TOD_Sky>();
        todTime = Sky.gameObject.GetComponent<TOD_Time>();
        CloudAnimation = GetComponent<TOD_Animation>();

        // Weather only starts when both the weather manager and the sky are on this object.
        if ((weatherManager != null) && (Sky != null))
        {
            latitude = Sky.World.Latitude;
            longitude = Sky.World.Longitude;
            if (TimeSettings == "0,0")
            {
                if (DoLog) Debug.Log("Setting Real Weather");
                StartCoroutine(GetRealWeather());
            }
            else
            {
                if (DoLog) Debug.Log("Setting Simulated Weather");
                SetWeather();
            }


        }

        // Both weather paths toggle these objects. Without them the component is switched off,
        // which stops Update.
        if ((RainGameObject == null) || (SnowGameObject == null))
        {
            Debug.LogError("Error: No Snow or Rain prefabs in weather script!");
            this.enabled = false;
        }

        // Runs straight after weather starts. In live mode it reads the sky date before the fetch
        // finishes, while in simulated mode SetWeather has already set the chosen month.
        SetSeasonalFX();

    }

    /// <summary>
    /// Stops the sky from following the device date and time but lets time keep advancing, then
    /// sets the sky clock to this year, the chosen or current month and hour, and the device's
    /// minute.
    /// </summary>
    void SetStartTime()
    {
        todTime.UseDeviceDate = false;
        todTime.UseDeviceTime = false;
        todTime.ProgressTime = true;

        day = DateTime.Now.Day;

        

        if (timeValues[0] == "0") month = DateTime.Now.Month;
        else month = int.Parse(timeValues[0]);

        if (timeValues[1] == "0") hour = DateTime.Now.Hour;
        else hour = int.Parse(timeValues[1]);

        // Clamps the day to the chosen month, so the 31st with month 4 chosen becomes the 30th. A
        // month outside 1 to 12 makes DaysInMonth throw.
        day = Mathf.Min(day, DateTime.DaysInMonth(DateTime.Now.Year, month));

        Sky.Cycle.DateTime = new DateTime(DateTime.Now.Year, month, day, hour, DateTime.Now.Minute, 0);

        if (DoLog) Debug.Log("Set start time to:" + Sky.Cycle.DateTime.ToString("F"));

    }

    /// <summary>
    /// Maps the sky's month to a season, with December to February as winter; exactly one branch
    /// matches each month from 1 to 12.
    /// </summary>
    void SetSeasonalFX()
    {
        var month = Sky.Cycle.DateTime.Month;

        if (month == 12 || month == 1 || month == 2)
        {
            if (DoLog) Debug.Log("Setting season to Winter.");       
            season = Season.Winter;
        }

        if (month == 3 || month == 4 || month == 5)
        {
            if (DoLog) Debug.Log("Setting season to Spring.");
            season = Season.Spring;
        }

        if (month == 6 || month == 7 || month == 8)
        {
            if (DoLog) Debug.Log("Setting season to Summer.");
            season = Season.Summer;
        }

        if (month == 9 || month == 10 || month == 11)
        {
            if (DoLog) Debug.Log("Setting season to Autumn.");
            season = Season.Autumn;
        }

    }

    /// <summary>
    /// On later calls, restores the snapshot keys so earlier shifts don't build up. It then moves
    /// the first six keys to minutes 0, 180, 240, 840, 960 and 1440. AnimationCurve.keys returns a
    /// copy, so the edited array has to be assigned back.
    /// </summary>
    void SetKeys()
    {
        if (startingKeyframes != null)
        {
            TimeDifferences.keys = startingKeyframes;
        }
        else {
            startingKeyframes = TimeDifferences.keys;
        }

        ks = TimeDifferences.keys;

        ks[0].time = 0;
        ks[1].time = 180;
        ks[2].time = 240;
        ks[3].time = 840;
        ks[4].time = 960;
        ks[5].time = 1440;

        TimeDifferences.keys = ks;
    }

    /// <summary>
    /// Zeros the parsed weather description, weather code and temperature fields; the cloud, wind
    /// and Celsius values keep their contents.
    /// </summary>
    void ResetAll()
    {
        RealWeather = string.Empty;
        RealWeatherNumber = 0;
        RealTemp = 0;
        RealFTemp = 0;
        RealCTemp = 0;
        CalculatedRealTemp = 0;
    }

    /// <summary>
    /// Shifts the daily curve so it passes near RealFTemp at the current device time. Each key
    /// moves by the gap between RealFTemp and the curve's current value, then loses PercentAdjust
    /// percent of its new value. With the curve at 10 now, RealFTemp 60 and PercentAdjust 10, a key
    /// of 10 becomes 10 + 50 - 6 = 54.
    /// </summary>
    void CalculateTempsOverTime()
    {
        SetKeys();

        // Minutes since local midnight on the device, on the same axis as the key times: 14:30
        // gives 870.
        minutes = (DateTime.Now.Hour * 60) + DateTime.Now.Minute;

        float simTemp = TimeDifferences.Evaluate(minutes);
        if (DoLog) Debug.Log("Simtemp: "+simTemp);

        var TempDifference = RealFTemp - simTemp;
        if (DoLog) Debug.Log("Difference: " + TempDifference);

        for (int i = 0; i < ks.Length; i++)
        {
            var onepercent = (ks[i].value + TempDifference) / 100;
            var percentadjusted = onepercent * PercentAdjust;
            ks[i].value = ks[i].value + TempDifference - percentadjusted;
            if (DoLog) Debug.LogFormat("Key {0} value: {1}", i, ks[i].value);
        }

        TimeDifferences.keys = ks;
        if (DoLog) Debug.LogFormat("Minutes: {0}", minutes);

    }

    /// <summary>
    /// Every frame, reads the curve at the device time and pushes the Fahrenheit result to the
    /// display; the Celsius value is only stored.
    /// </summary>
    void Update()
    {
        minutes = (DateTime.Now.Hour * 60) + DateTime.Now.Minute;
        CalculatedRealTemp = TimeDifferences.Evaluate(minutes);
        CalculatedCRealTemp = ToCelcius(CalculatedRealTemp);
        WeatherDisplay.Temperature = CalculatedRealTemp;
    }

    /// <summary>
    /// Picks a random Fahrenheit temperature between the low and high averages for the sky month,
    /// then reshapes the curve around it.
    /// </summary>
    void CalculateFakeTemps()
    {
        var month = Sky.Cycle.DateTime.Month;

        RealFTemp = UnityEngine.Random.Range(AveragesLow.Evaluate(month), AveragesHigh.Evaluate(month));

        CalculateTempsOverTime();
    }

    /// <summary>
    /// Rolls simulated weather. In live mode it is also the fallback after a failed fetch, and it
    /// then skips the start-time setup and doesn't reschedule itself, leaving refetching to
    /// GetRealWeather.
    /// </summary>
    void SetWeather()
    {
        if (TimeSettings != "0,0") SetStartTime();

        UsingRealWeather = false;

        // Fake temperatures are seeded only once. The first weather is applied with no fade, and
        // later changes use a fade time of 60.
        if (firstRun)
        {
            CalculateFakeTemps();

            weatherManager.FadeTime = 0;
            firstRun = false;
        }
        else weatherManager.FadeTime = 60;

        // Clears every display icon so that only the one chosen below stays visible.
        WeatherDisplay.HideAll();

        CloudChoice = RandFuncs.RndRange(0, 4);
            
        if(CloudChoice == 0)
        {
            weatherManager.Clouds = TOD_WeatherManager.CloudType.None;
            WeatherDisplay.SunImage.SetActive(true);          
        }
        else if(CloudChoice == 1){
            weatherManager.Clouds = TOD_WeatherManager.CloudType.Few;
            WeatherDisplay.PartCloudImage.SetActive(true);
        }
        else if(CloudChoice == 2){
            weatherManager.Clouds = TOD_WeatherManager.CloudType.Scattered;
            WeatherDisplay.PartCloudImage.SetActive(true);
        }
        else if(CloudChoice == 3){
            weatherManager.Clouds = TOD_WeatherManager.CloudType.Broken;
            WeatherDisplay.PartCloudImage.SetActive(true);
        }
        else if(CloudChoice == 4){
            weatherManager.Clouds = TOD_WeatherManager.CloudType.Overcast;
            WeatherDisplay.OvercastImage.SetActive(true);
        }

        SkyChoice = RandFuncs.Sample(AtmosOdds);

        // The clear branch hides rain and snow. The storm branch turns on rain and swaps the cloud
        // icon for the rain icon. This path never enables snow.
        if (SkyChoice == 0)
        {
            weatherManager.Atmosphere = TOD_WeatherManager.AtmosphereType.Clear;
            RainGameObject.SetActive(false);
            SnowGameObject.SetActive(false);
        }
        else if (SkyChoice == 1)
        {
            weatherManager.Atmosphere = TOD_WeatherManager.AtmosphereType.Storm;
            RainGameObject.SetActive(true);
            WeatherDisplay.HideAll();
            WeatherDisplay.RainImage.SetActive(true);
        }

        // The next roll comes after a wait of 600 to 3600, and it is scheduled only in simulated
        // mode.
        waitTime = RandFuncs.RndRange(600, 3600);

        if (TimeSettings != "0,0") vp_Timer.In(waitTime, SetWeather);

    }


    /// <summary>
    /// Gives vp_Timer a plain method to call, because the fetch is a coroutine that has to be
    /// started with StartCoroutine.
    /// </summary>
    void DoRealWeather()
    {
        StartCoroutine(GetRealWeather());    
    }

    /// <summary>
    /// Fetches the current weather for latitude and longitude as XML, parses it into the Real
    /// fields, reshapes the temperature curve and applies the values. On a transport error, or a
    /// reply containing "Error", it hides the live icon and falls back to SetWeather. Whatever the
    /// outcome, it schedules another fetch after 21600 seconds.
    /// </summary>
    System.Collections.IEnumerator GetRealWeather()
    {
        UsingRealWeather = true;

        // Invariant culture keeps the decimal point in the coordinates a dot on devices whose
        // locale uses a comma.
        string url = string.Format(CultureInfo.InvariantCulture, "{0}api.openweathermap.org/data/2.5/weather?lat={1}&lon={2}&appid={3}&mode=xml",
        "http://", latitude, longitude, OpenWeatherMapAppId);

        WWW www = new WWW(url);
        // Suspends the coroutine until the request finishes.
        yield return www;

        if (www.error == null)
        {
            Debug.Log("Loaded following XML " + www.text);

            if (www.text.Contains("Error"))
            {
                WeatherDisplay.LiveIcon.SetActive(false);
                if (DoLog) Debug.Log("ERROR: " + www.text);
                SetWeather();
            }
            else {

                XmlDocument XmlDoc = new XmlDocument();
                // With no resolver, the parser fetches no external DTD or entity that the reply
                // refers to.
                XmlDoc.XmlResolver = null;

                XmlDoc.LoadXml(www.text);

                XmlNode node = XmlDoc.SelectSingleNode("current/temperature/@value");
                // A missing temperature node keeps the previous RealTemp, and a value that fails
                // to parse sets it to 0.
                if (node != null)
                {
                    float.TryParse(node.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out RealTemp);
                  
                }

                // Converts from kelvin: 293 gives 20 °C, and 20 × 1.8 + 32 gives 68 °F.
                RealCTemp = RealTemp - 273;
                RealFTemp = (float)((RealCTemp * 1.8) + 32);


                var weather = XmlDoc.SelectSingleNode("current/weather/@value");
                RealWeather = weather.InnerText;

                var clouds = XmlDoc.SelectSingleNode("current/clouds/@name");
                RealCloud = clouds.InnerText;

                var direction = XmlDoc.SelectSingleNode("current/wind/direction/@value");
                int.TryParse(direction.InnerText, out RealWindDirection);

                var weathernum = XmlDoc.SelectSingleNode("current/weather/@number");
                int.TryParse(weathernum.InnerText, out RealWeatherNumber);

                var windstrength = XmlDoc.SelectSingleNode("current/wind/speed/@value");
                float.TryParse(windstrength.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out RealWindStrength);

                // The curve is reshaped from RealFTemp before the display values are applied.
                CalculateTempsOverTime();
                SetRealValues(); 
            }
        

        }
        else
        {
            WeatherDisplay.LiveIcon.SetActive(false);
            if (DoLog) Debug.Log("ERROR: " + www.error);
            
            SetWeather();
        }

        vp_Timer.In(21600, DoRealWeather);
    }

    /// <summary>
    /// Applies the parsed values in three steps. The cloud description sets cloud cover, atmosphere
    /// and icon. The condition code range then overrides the atmosphere, the precipitation objects
    /// and the icon. Finally, the wind drives the wind zone and the cloud motion.
    /// </summary>
    void SetRealValues()
    {
        WeatherDisplay.LiveIcon.SetActive(true);
        WeatherDisplay.HideAll();

        if (firstRun)
        {
            weatherManager.FadeTime = 0;
            firstRun = false;
        }
        else weatherManager.FadeTime = 60;

        

        // A description not listed here leaves the previous cloud cover in place, and mist gets
        // overcast storm settings with no icon.
        if (RealCloud == "clear sky")
        {
            weatherManager.Clouds = TOD_WeatherManager.CloudType.None;
            weatherManager.Atmosphere = TOD_WeatherManager.AtmosphereType.Clear;
            WeatherDisplay.SunImage.SetActive(true);
        }
        else if (RealCloud == "few clouds")
        {
            weatherManager.Clouds = TOD_WeatherManager.CloudType.Few;
            weatherManager.Atmosphere = TOD_WeatherManager.AtmosphereType.Clear;
            WeatherDisplay.PartCloudImage.SetActive(true);
        }
        else if (RealCloud == "scattered clouds")
        {
            weatherManager.Clouds = TOD_WeatherManager.CloudType.Scattered;
            weatherManager.Atmosphere = TOD_WeatherManager.AtmosphereType.Clear;
            WeatherDisplay.PartCloudImage.SetActive(true);
        }
        else if (RealCloud == "broken clouds")
        {
            weatherManager.Clouds = TOD_WeatherManager.CloudType.Broken;
            weatherManager.Atmosphere = TOD_WeatherManager.AtmosphereType.Clear;
            WeatherDisplay.PartCloudImage.SetActive(true);
        }
        else if (RealCloud == "overcast clouds")
        {
            weatherManager.Clouds = TOD_WeatherManager.CloudType.Overcast;
            weatherManager.Atmosphere = TOD_WeatherManager.AtmosphereType.Clear;
            WeatherDisplay.OvercastImage.SetActive(true);
        }
        else if (RealCloud == "shower rain" || RealCloud == "rain" || RealCloud == "thunderstorm" || RealCloud == "snow" || RealCloud == "mist")
        {
            weatherManager.Clouds = TOD_WeatherManager.CloudType.Overcast;
            weatherManager.Atmosphere = TOD_WeatherManager.AtmosphereType.Storm;

            if (RealCloud == "shower rain" || RealCloud == "rain") WeatherDisplay.RainImage.SetActive(true);
            else if (RealCloud == "thunderstorm") WeatherDisplay.StormImage.SetActive(true);
            else if (RealCloud == "snow") WeatherDisplay.SnowImage.SetActive(true);
   
        }


        // OpenWeatherMap condition codes 200 to 531 cover thunderstorm, drizzle and rain, and 600
        // to 622 cover snow. Any other code sets a clear atmosphere and hides rain, snow and the
        // lens effect, even when the description branch chose a storm.
        if(RealWeatherNumber >= 200 && RealWeatherNumber <= 531) {

            weatherManager.Atmosphere = TOD_WeatherManager.AtmosphereType.Storm;
            RainGameObject.SetActive(true);
            if(UseWetLens) WetLensEffect.SetActive(true);
            SnowGameObject.SetActive(false);
            WeatherDisplay.HideAll();
            WeatherDisplay.RainImage.SetActive(true);
        }
        else if (RealWeatherNumber >= 600 && RealWeatherNumber <= 622) {

            weatherManager.Atmosphere = TOD_WeatherManager.AtmosphereType.Storm;
            RainGameObject.SetActive(false);
            WetLensEffect.SetActive(false);
            SnowGameObject.SetActive(true);
            WeatherDisplay.HideAll();
            WeatherDisplay.SnowImage.SetActive(true);
        }
        else {
            weatherManager.Atmosphere = TOD_WeatherManager.AtmosphereType.Clear;
            RainGameObject.SetActive(false);
            SnowGameObject.SetActive(false);
            WetLensEffect.SetActive(false);
        
        }

        if (windZone != null)
        {
            // Turns the wind zone about the vertical axis to the reported direction in degrees.
            // The curve maps the reported speed to wind strength.
            windZone.transform.eulerAngles = new Vector3(0, RealWindDirection, 0);
            windZone.windMain = WindZoneCurve.Evaluate(RealWindStrength);
        }

        CloudAnimation.WindDegrees = RealWindDirection;
        CloudAnimation.WindSpeed = WindZoneCurve.Evaluate(RealWindStrength);
    }

    /// <summary>
    /// Converts Fahrenheit to Celsius, with 0.5555556 as 5/9, so 68 gives 20.
    /// </summary>
    float ToCelcius(float f)
    {
        return 0.5555556f * (f - 32);
    }

}
