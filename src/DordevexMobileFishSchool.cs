/*
 * Holds the tuning values for one fish school and keeps a few live readings of its surroundings up
 * to date. Awake caches the time-of-day sky singleton and the Seeker on the same object. It then
 * copies the six habitat odds into AreaOdds in a fixed order. Each frame, Update reads the sky
 * brightness and the weather temperature and combines them through two curves into
 * CurrentHungerRate. Most other fields, such as the area arrays, speeds and targets, are kept here
 * for other code and are not read by this class.
 */
using Sirenix.OdinInspector;
using Pathfinding;
using UnityEngine;

public class DordevexMobileFishSchool : MonoBehaviour {

    [BoxGroup("Editor Settings", true, true, 0)] public bool DoLog;
    [BoxGroup("Editor Settings", true, true, 0)] public PlayMakerFSM HookBaitProcessing;

    [BoxGroup("Fish Settings", true, true, 1)] public string FishSpecies;
    /// <summary>
    /// FishSize is a min/max pair whose inspector slider runs from 0.3 to 200.
    /// </summary>
    [BoxGroup("Fish Settings", true, true, 1), MinMaxSlider(0.3f, 200, true)]

    public Vector2 FishSize;
    [BoxGroup("Fish Settings", true, true, 1)] public bool HuntsFish;
    [BoxGroup("Fish Settings", true, true, 1)] public bool EatsFish;
    [BoxGroup("Fish Settings", true, true, 1)] public bool EatsNonFish;

    [BoxGroup("Fish Settings", true, true, 1)] public GameObject FishModel;
    [BoxGroup("Fish Settings", true, true, 1)] public AnimationCurve SpeciesScaleCurve;

    [BoxGroup("Fish Settings", true, true, 1)] public float HungerRate;

    [BoxGroup("Fish Settings", true, true, 1)] public LayerMask TerrainLayer;

    [BoxGroup("Fish Settings", true, true, 1)][HideInInspector][Title("Pathfinding Settings")] public Seeker seeker;
    [ReadOnly][BoxGroup("Fish Settings", true, true, 1)] public Transform CurrentHangout;
    [ReadOnly][BoxGroup("Fish Settings", true, true, 1)] public int currentWaypoint = 0;
    [BoxGroup("Fish Settings", true, true, 1)] public int graphMask;
    [BoxGroup("Fish Settings", true, true, 1)] public float casualSpeed;
    [BoxGroup("Fish Settings", true, true, 1)] public float casualSpeedMax;
    [BoxGroup("Fish Settings", true, true, 1)] public float relocationSpeed;
    [BoxGroup("Fish Settings", true, true, 1)] public float relocationSpeedMax;
    [ReadOnly][BoxGroup("Fish Settings", true, true, 1)] public GameObject targetObject;
    [ReadOnly][BoxGroup("Fish Settings", true, true, 1)] public GameObject ChosenHookbait;
    /// <summary>
    /// feedRate and searchForFoodSpeed are min/max pairs that the slider limits to 0.1 through 20.
    /// </summary>
    [BoxGroup("Fish Settings", true, true, 1), MinMaxSlider(0.1f, 20, true)] public Vector2 feedRate;

    [BoxGroup("Fish Settings", true, true, 1), MinMaxSlider(0.1f, 20, true)] public Vector2 searchForFoodSpeed;
    [BoxGroup("Fish Settings", true, true, 1)] public GameObject Splash;


    ///////////////////////////////////////////////
    /// Live DATA
    ///////////////////////////////////////////////

    [BoxGroup("Live Data", true, true, 2)][ProgressBar(0, 1, 0.15f, 0.47f, 0.74f)] public float CurrentBrightness = 0;
    [BoxGroup("Live Data", true, true, 2)][ProgressBar(0, 100, 0.15f, 0.47f, 0.74f)] public float CurrentHunger;
    [BoxGroup("Live Data", true, true, 2)] public float CurrentTemperature;
    [BoxGroup("Live Data", true, true, 2)] public float CurrentHungerRate = 0;
    [BoxGroup("Live Data", true, true, 2)] public float CurrentWaterDepth = 0;
    [BoxGroup("Live Data", true, true, 2)] public float CurrentSwimDepth = 0;

    ///////////////////////////////////////////////

    [HideInInspector] public GameObject[] WeedAreas;
    [HideInInspector] public GameObject[] CoverAreas;
    [HideInInspector] public GameObject[] GravelAreas;
    [HideInInspector] public GameObject[] LoosefeedAreas;
    [HideInInspector] public GameObject[] HookbaitAreas;
    [HideInInspector] public GameObject[] SiltAreas;

    [HideInInspector] public TOD_Sky sky;
    [HideInInspector] public DordevexRandomWeather RandomWeather;

    [Range(0.0f, 1.0f)]
    [BoxGroup("Fish Settings", true, true, 1)] public float WeedOdds = 0.5f;
    [Range(0.0f, 1.0f)]
    [BoxGroup("Fish Settings", true, true, 1)] public float CoverOdds = 0.5f;
    [BoxGroup("Fish Settings", true, true, 1)] [Range(0.0f, 1.0f)] public float GravelOdds = 0.5f;
    [Range(0.0f, 1.0f)]
    [BoxGroup("Fish Settings", true, true, 1)] public float SiltOdds = 0.5f;
    [Range(0.0f, 1.0f)]
    [BoxGroup("Fish Settings", true, true, 1)] public float LoosefeedOdds = 0.5f;
    [Range(0.0f, 1.0f)]
    [BoxGroup("Fish Settings", true, true, 1)] public float HookbaitOdds = 0.5f;
    private bool SearchingForFood;
    /// <summary>
    /// AreaOdds is filled once in Awake in the order cover, gravel, weed, silt, loosefeed,
    /// hookbait. That is not the order in which the area arrays are declared, so index 0 is
    /// CoverOdds, not WeedOdds.
    /// </summary>
    [HideInInspector] public float[] AreaOdds;
    private System.Collections.Generic.List<float> AreaOddsList;

    /// <summary>
    /// The three curves default to a flat line at 1 from key 0 to key 1, so for inputs in that
    /// range the defaults leave the hunger rate unchanged.
    /// </summary>
    [BoxGroup("Fish Settings", true, true, 1)] public AnimationCurve FeedingTimeCurve = new AnimationCurve(new Keyframe(0,1), new Keyframe(1,1));
    [BoxGroup("Fish Settings", true, true, 1)] public AnimationCurve TemperatureInfluenceCurve = new AnimationCurve(new Keyframe(0,1), new Keyframe(1,1));
    [BoxGroup("Fish Settings", true, true, 1)] public AnimationCurve TempDepthInfluenceCurve = new AnimationCurve(new Keyframe(0,1), new Keyframe(1,1));

    private GameObject FoodTarget;

    [BoxGroup("Fish Settings", true, true, 1)] public float hangoutRadius = 20;
    [BoxGroup("Fish Settings", true, true, 1)] public float minWaypointDistance = 4;
    [BoxGroup("Fish Settings", true, true, 1)] public float turningSpeed = 5;
    [BoxGroup("Fish Settings", true, true, 1)] public float InvestigateHookbaitDist = 6;
    /// <summary>
    /// The default splash odds hold two entries, 1 and 0.5.
    /// </summary>
    [BoxGroup("Fish Settings", true, true, 1)] public float[] splashOdds = new float[] { 1, 0.5f };

    /// <summary>
    /// The odds are copied by value, so changing WeedOdds or the others after Awake does not change
    /// AreaOdds.
    /// </summary>
    private void Awake() {
        sky = TOD_Sky.Instance;
        seeker = gameObject.GetComponent<Seeker>();
        AreaOddsList = new System.Collections.Generic.List<float>();
        AreaOddsList.Add(CoverOdds);
        AreaOddsList.Add(GravelOdds);
        AreaOddsList.Add(WeedOdds);
        AreaOddsList.Add(SiltOdds);
        AreaOddsList.Add(LoosefeedOdds);
        AreaOddsList.Add(HookbaitOdds);
        AreaOdds = AreaOddsList.ToArray();
    }

    void Update() {
        // RandomWeather is not assigned in this class, so it must be set before the first Update
        // runs or reading the temperature throws.
        CurrentBrightness = sky.LerpValue;
        CurrentTemperature = RandomWeather.CalculatedCRealTemp;
        // Example: HungerRate 2, a brightness curve giving 0.5 and a temperature curve giving 1.5
        // yield 2 × 0.5 × 1.5 = 1.5. With the default flat curves the result stays 2.
        CurrentHungerRate = HungerRate * FeedingTimeCurve.Evaluate(CurrentBrightness) * TemperatureInfluenceCurve.Evaluate(CurrentTemperature);
    }
}
