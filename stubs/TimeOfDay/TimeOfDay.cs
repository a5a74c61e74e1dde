// Stand-in for the Time of Day sky: the sky's date and hour, advanced over game time or taken from the device;
// day, night, light level and fog colour follow the hour (sun up from 6:00 to 18:00). The weather manager, cloud
// animation and cubemap keep the state that they are given; nothing is drawn.
using System;
using UnityEngine;

public class TOD_CycleParameters
{
    public DateTime DateTime = new DateTime(2000, 6, 1, 12, 0, 0);
}

public class TOD_WorldParameters
{
    public float Latitude;
    public float Longitude;
}

public class TOD_Sky : MonoBehaviour
{
    public static TOD_Sky Instance { get; private set; }

    public TOD_CycleParameters Cycle = new TOD_CycleParameters();
    public TOD_WorldParameters World = new TOD_WorldParameters();
    public Color DayFogColor = new Color(0.75f, 0.8f, 0.85f);
    public Color NightFogColor = new Color(0.05f, 0.06f, 0.1f);
    public RenderTexture LastCubemap;

    /// <summary>The sun's height: 1 at noon, 0 at 6:00 and 18:00, -1 at midnight.</summary>
    float SunHeight => (float)Math.Sin((Cycle.DateTime.TimeOfDay.TotalHours - 6.0) / 24.0 * 2.0 * Math.PI);

    public bool IsDay => SunHeight > 0f;
    public bool IsNight => SunHeight <= 0f;
    /// <summary>0 at night, 1 by day, blended through dawn and dusk.</summary>
    public float LerpValue => Mathf.Clamp01(SunHeight * 4f + 0.5f);
    public Color FogColor => Color.Lerp(NightFogColor, DayFogColor, LerpValue);

    void Awake() { Instance = this; }

    public void RenderToCubemap(RenderTexture target) { LastCubemap = target; }
}

public class TOD_Time : MonoBehaviour
{
    public bool UseDeviceDate;
    public bool UseDeviceTime;
    public bool ProgressTime = true;
    public float DayLengthInMinutes = 30f;

    void Awake() => Advance(0f);

    void Update() => Advance(Time.deltaTime);

    void Advance(float seconds)
    {
        TOD_Sky sky = GetComponent<TOD_Sky>();
        DateTime t = sky.Cycle.DateTime;
        if (ProgressTime && !UseDeviceTime) t = t.AddDays(seconds / (DayLengthInMinutes * 60f));
        if (UseDeviceDate) t = DateTime.Now.Date + t.TimeOfDay;
        if (UseDeviceTime) t = t.Date + DateTime.Now.TimeOfDay;
        sky.Cycle.DateTime = t;
    }
}

public class TOD_WeatherManager : MonoBehaviour
{
    public enum CloudType { None, Few, Scattered, Broken, Overcast }
    public enum AtmosphereType { Clear, Storm, Dust, Fog }

    public CloudType Clouds;
    public AtmosphereType Atmosphere;
    public float FadeTime = 10f;
}

public class TOD_Animation : MonoBehaviour
{
    public float WindDegrees;
    public float WindSpeed;
}
