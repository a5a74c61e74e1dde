/*
 * Runs an off-screen fish population as plain data: Start creates each species' fish at random
 * tagged hangouts and then starts UpdateStats, which passes itself back to vp_Timer.In every
 * UpdateRate. On each tick, feeding fish use up hunger, while the others wander near their hangout
 * and get a new depth from the lakebed, air temperature and confidence. They also get a water
 * temperature and hunger rate, and once hunger reaches 100 they pick a food area by weighted type.
 * The tick shares state with its helpers: chosenType and FoodPos hold the last fish's choice, and
 * GatheredDynamicAreas limits the scan for loose feed and hookbaits to once per tick. One feeding
 * fish per tick may cause a surface splash.
 */
using System.Collections.Generic; //For Lists
using UnityEngine;
using com.ootii.Messages;

/// <summary>
/// One template per species. Each fish made from it gets references to the same AreaWeights and
/// investigateHookbaitOdds arrays, so changing an array changes every fish of that species.
/// </summary>
[System.Serializable]
public class DordevexVirtualSpecies {
    public string SpeciesName;
    public string KnownFishName;
    public int SpeciesQuantity;
    public Vector2 SpeciesMinMaxSize;
    [Tooltip("Food area preferences 0 = Cover, 1 = Gravel, 2 = Weed, 3 = Silt, 4 = Loosefeed, 5 = hookbait, 6 = Surface. 0 = no feed, 1 = feed regular")]
    public float[] AreaWeights;
    public GameObject FishPrefabs;
    /// <summary>
    /// Weights for InvestigateHookBait: index 0 takes the bait, index 1 leaves it.
    /// </summary>
    public float[] investigateHookbaitOdds = new float[2] {1f,0};
    public bool Active = true;
}


public class DordevexVirtualFishAI : MonoBehaviour
{
    //Set and gather. You don't need to worry about these.
    public bool DoLog;
    //Species
    [Header("Species Info")]
    public DordevexVirtualSpecies[] FishSpecies;
    //Other
    [Header("Other")]
    public GameObject[] SplashGameObjects;
    public DordevexRandomWeather weatherScript;
    public GameObject[] hangouts;
    public GameObject[] CoverAreas;
    public GameObject[] GravelAreas;
    public GameObject[] WeedAreas;
    public GameObject[] SiltAreas;
    [HideInInspector]
    public List<GameObject> LoosefeedAreas;
    /// <summary>
    /// Array copy of LoosefeedAreas, rebuilt with it, for GetClosestFoodArea.
    /// </summary>
    private GameObject[] LoosefeedArray;
    [HideInInspector]
    public List<GameObject> HookbaitAreas;
    private GameObject[] HookbaitArray;
    /// <summary>
    /// Every object carrying BaitTag, before the height and name filters.
    /// </summary>
    private GameObject[] AllHookbaits;
    [Tooltip("Food area preferences 0 = Cover, 1 = Gravel, 2 = Weed, 3 = Silt, 4 = Loosefeed, 5 = hookbait, 6 = Surface. 0 = no feed, 1 = feed regular")]
    public float[] AreaWeights;
    /// <summary>
    /// Each fish's radius is drawn from this range. It bounds the square it wanders in and is also
    /// the limit used when looking for food.
    /// </summary>
    public Vector2 HangoutRaduisMinMax = new Vector2(5f, 20f);
    AnimationCurve confidenceCurve;
    List<DordevexVirtualFish> Fish;
    bool GatheredDynamicAreas;
    /// <summary>
    /// Scratch result of ChooseFoodType; it is cleared before each lookup so one fish's area cannot
    /// carry over to the next.
    /// </summary>
    GameObject FoodPos;
    /// <summary>
    /// Index picked by the latest ChooseFoodType call; UpdateStats reads it right after that call
    /// to decide whether to investigate a hookbait.
    /// </summary>
    private int chosenType;
    List<Vector3> FeedingFishPos;

    /// <summary>
    /// Weights that RandFuncs.Sample picks from in PossibleSplash; only result 1 leads to a splash.
    /// </summary>
    public float[] SplashOdds = new float[2] { 1, 0.5f };

    //Defaults
    //Tags
    public string BaitTag = "Bomb";
    public string HangoutTag = "Hangout";
    public string CoverTag = "Cover Area";
    public string WeedTag = "Weed Area";
    public string GravelTag = "Gravel Area";
    public string SiltTag = "Silt Area";
    public string LooseFeedTag = "Loose Feed Area";
    /// <summary>
    /// Used twice: as the delay passed to vp_Timer.In between ticks, and as the hunger a feeding
    /// fish loses each tick.
    /// </summary>
    public int UpdateRate = 5;
    public float[] investigateHookbaitOdds = new float[2] { 1, 0 };
    /// <summary>
    /// Maps depth to how far water temperature follows air temperature: 1 at depth 0 and 0 at depth
    /// 10, clamped outside that range.
    /// </summary>
    AnimationCurve tempInfluenceCurve = new AnimationCurve(
        new Keyframe(0, 1),
        new Keyframe(10, 0)
    );
    /// <summary>
    /// Hunger gained per tick by water temperature: 0.01 at 5 or below, 0.5 at 20 or above.
    /// </summary>
    AnimationCurve hungerRateCurve = new AnimationCurve(
        new Keyframe(5, 0.01f),
        new Keyframe(20, 0.5f)
    );
    /// <summary>
    /// Maps air temperature to how far a fish rises off the lakebed: 1 at 10 or below, 0 at 20 or
    /// above.
    /// </summary>
    AnimationCurve swimDepthCurve = new AnimationCurve(
        new Keyframe(10, 1),
        new Keyframe(20, 0)
    );
    [Tooltip("Confidence depletion rate. Lowest = best.")]
    public float confidenceDepRate = 10f;
    /// <summary>
    /// Added to a non-feeding fish's confidence each tick while it is below 100.
    /// </summary>
    public float confidenceGainRate = 0.01f;
    /// <summary>
    /// One counter shared by all fish, counted down when GetClosestFoodArea finds nothing in range
    /// and reset to 3 after it reaches 0.
    /// </summary>
    public int findFoodAttempts = 3;

    [Header("Fish Data")]
    public bool GetFishData = true;
    /// <summary>
    /// Index of the fish whose stats are logged every tick when GetFishData is set; out-of-range
    /// values log nothing.
    /// </summary>
    public int FishNumber = 5;

    void Start()
    {
        // Needed before the fish loop, since temperature and depth read CalculatedRealTemp.
        weatherScript = FindObjectOfType<DordevexRandomWeather>();

        // Areas are gathered once here, so fixed areas added later are ignored. Placing fish needs
        // at least one hangout.
        GetStaticAreas();
        FeedingFishPos = new List<Vector3>();
        Fish = new List<DordevexVirtualFish>();

        //Set up each fish.
        for (int s = 0; s < FishSpecies.Length; s++) {
            int SpeciesCount = 0;
            for (int i = 0; i < FishSpecies[s].SpeciesQuantity; ++i) {
                DordevexVirtualFish VirtualFish = new DordevexVirtualFish();
                VirtualFish.SpeciesName = FishSpecies[s].SpeciesName;
                // Index within the species; logs name each fish by species name plus this number.
                VirtualFish.SpeciesNumber = i;
                VirtualFish.SpeciesSize = Random.Range(FishSpecies[s].SpeciesMinMaxSize.x, FishSpecies[s].SpeciesMinMaxSize.y);
                VirtualFish.CurrentHungerLevel = Random.Range(0f, 100f);
                int HangoutNumber = Random.Range(0, hangouts.Length);
                VirtualFish.CurrentPosition = hangouts[HangoutNumber].transform.position;
                VirtualFish.HangoutPosition = VirtualFish.CurrentPosition;
                VirtualFish.AreaWeights = FishSpecies[s].AreaWeights;
                VirtualFish.investigateHookbaitOdds = FishSpecies[s].investigateHookbaitOdds;
                VirtualFish.CurrentConfidenceLevel = Random.Range(0f, 100f);
                // The relocation threshold lies between 5 and 95, and the confidence threshold is
                // drawn below it. With a relocation threshold of 60, the confidence threshold
                // falls in 0 to 60.
                VirtualFish.ConfidenceRelocThreshold = Random.Range(5f, 95f);
                VirtualFish.ConfidenceThreshold = Random.Range(0f, VirtualFish.ConfidenceRelocThreshold);
                // Depth -5 is before the first key of tempInfluenceCurve, which clamps to 1, so a
                // new fish's water temperature equals the air temperature.
                VirtualFish.CurrentDepth = -5;
                VirtualFish.WaterTemperature = CalcWaterTemperature(VirtualFish.CurrentDepth); //Calculates the current temperature at the fishes current position. Don't change!                     
                VirtualFish.HungerRate = CalcHungerRate(VirtualFish.WaterTemperature); //Calculates the rate at which the fish becomes hungry. Don't change!
                VirtualFish.HangoutRadius = Random.Range(HangoutRaduisMinMax.x, HangoutRaduisMinMax.y);
                // Goes from 1 at confidence 0 down to 0 at the fish's threshold and stays 0 above
                // it. GetSwimDepth adds it to the air-temperature factor, so less confident fish
                // stay farther from the lakebed.
                VirtualFish.ConfidenceCurve = new AnimationCurve(
                    new Keyframe(VirtualFish.ConfidenceThreshold, 0),
                    new Keyframe(0, 1)
                );
                Fish.Add(VirtualFish);
                SpeciesCount++;
            }
            if(DoLog == true) {
                Debug.Log(string.Format("Added {0} {1} to the venue.", SpeciesCount, FishSpecies[s].SpeciesName));
            }
        }
        // The first call starts the loop; each call schedules the next.
        UpdateStats();
    }


    void GetStaticAreas()
    {
        hangouts = GameObject.FindGameObjectsWithTag(HangoutTag);
        CoverAreas = GameObject.FindGameObjectsWithTag(CoverTag);
        WeedAreas = GameObject.FindGameObjectsWithTag(WeedTag);
        SiltAreas = GameObject.FindGameObjectsWithTag(SiltTag);
        GravelAreas = GameObject.FindGameObjectsWithTag(GravelTag);
    }

    void UpdateStats()
    {
        // Clearing the flag makes the first hungry fish of this tick rescan loose feed and
        // hookbaits.
        GatheredDynamicAreas = false;
        FeedingFishPos.Clear();
        //Loop through each fish and calculate stats/decisions.
        for (int i = 0; i < Fish.Count; i++) {
            if (Fish[i].Feeding) {
                FeedingFishPos.Add(Fish[i].CurrentPosition);
                if(DoLog == true) {
                    Debug.Log(string.Format("{0} {1} is feeding.", Fish[i].SpeciesName, Fish[i].SpeciesNumber));
                }
                // Feeding lowers hunger by UpdateRate until it drops below 20. With a rate of 5, a
                // fish at 100 reaches 15 after 17 ticks and stops feeding on the 18th.
                if (Fish[i].CurrentHungerLevel >= 20) {
                    Fish[i].CurrentHungerLevel -= UpdateRate;
                } else {
                    Fish[i].Feeding = false;
                    if (DoLog == true) {
                        Debug.Log(string.Format("{0} {1} finished feeding.", Fish[i].SpeciesName, Fish[i].SpeciesNumber));
                    }
                }
            } else {
                // RandomPos returns y 0, so the lakebed ray starts from the surface.
                Fish[i].CurrentPosition = RandomPos(Fish[i].HangoutPosition, Fish[i].HangoutRadius);
                float LakebedHeight = GetLakebedHeight(Fish[i].CurrentPosition);
                // A miss, a hit on another tag, or a hit at or above 0 all leave 0, the y from
                // RandomPos.
                if (LakebedHeight >= 0) {
                    LakebedHeight = Fish[i].CurrentPosition.y;
                } 
                // GetSwimDepth returns a non-negative distance between 0 and the lakebed's depth.
                // It becomes the position's y and the depth used for temperature and hunger.
                Fish[i].CurrentPosition.y = GetSwimDepth(LakebedHeight, Fish[i].ConfidenceCurve, Fish[i].CurrentConfidenceLevel);
                Fish[i].CurrentDepth = Fish[i].CurrentPosition.y;
                Fish[i].WaterTemperature = CalcWaterTemperature(Fish[i].CurrentPosition.y);
                Fish[i].HungerRate = CalcHungerRate(Fish[i].WaterTemperature);

                //Calculate Hunger
                if (Fish[i].CurrentHungerLevel < 100) {
                    // Hunger grows only while under 100, so it can overshoot 100 by at most one
                    // HungerRate.
                    Fish[i].CurrentHungerLevel += Fish[i].HungerRate;
                }
                //Calculate Confidence
                if (Fish[i].CurrentConfidenceLevel < 100) {
                    Fish[i].CurrentConfidenceLevel += confidenceGainRate;
                }

                //Check to see if the fish level is lower than its relocation number and to move it
                if (Fish[i].CurrentConfidenceLevel < Fish[i].ConfidenceRelocThreshold) {
                    int RandHangoutNumber = Random.Range(0, hangouts.Length);
                    Fish[i].CurrentPosition = hangouts[RandHangoutNumber].transform.position;
                }
                if (Fish[i].CurrentHungerLevel >= 100) {
                    if(DoLog == true) {
                        Debug.Log(string.Format("{0} {1} is Hungry.", Fish[i].SpeciesName, Fish[i].SpeciesNumber));
                    }
					// ChooseFoodType hands back the position it was given when no area is found,
					// so an unchanged position means the fish does not start feeding.
					Vector3 ChosenPos = ChooseFoodType(Fish[i], Fish[i].CurrentPosition, Fish[i].HangoutRadius);
					if(ChosenPos != Fish[i].CurrentPosition){
						Fish[i].CurrentPosition = ChosenPos;
                        Fish[i].Feeding = true;
                        // chosenType still holds the pick from the call just above; type 5 is
                        // hookbait.
                        if (chosenType == 5) {
                           InvestigateHookBait(Fish[i]);
                        }
					}
                }
            }
        }

        if (DoLog == true) {
            Debug.Log("Feeding fish =" + FeedingFishPos.Count);
        }
        if (FeedingFishPos.Count > 0) {
            // One feeding fish, picked at random, is given the chance to splash this tick.
            int RandFeedingNum = RandFuncs.RndRange(0, FeedingFishPos.Count);
            PossibleSplash(FeedingFishPos[RandFeedingNum]);
        }

        if (GetFishData == true && FishNumber >= 0 && FishNumber < Fish.Count) {
            Debug.Log(string.Format("{0} {1}. Swimming at {2} depth. Hunger: {3}. Water Temp: {4}", Fish[FishNumber].SpeciesName, Fish[FishNumber].SpeciesNumber, Fish[FishNumber].CurrentDepth, Fish[FishNumber].CurrentHungerLevel, Fish[FishNumber].WaterTemperature));
        }
        // Scheduled before the final log, so a failure in logging does not stop the loop.
        vp_Timer.In(UpdateRate, UpdateStats);
        if(DoLog == true) {
            Debug.Log(string.Format("Updated {0} fish stats", Fish.Count));
        }
    }

    /// <summary>
    /// Picks a type index from the fish's weights and returns the position of the nearest area of
    /// that type within its radius, or pos when none qualifies.
    /// </summary>
    private Vector3 ChooseFoodType(DordevexVirtualFish fish, Vector3 pos, float radius)
    {
        if(fish.AreaWeights.Length == 0) {
            // The error is logged, but the method carries on.
            Debug.LogError(name + ": Area Weight array missing from Hangout script!");
        }
        GatherDynamicFoodAreas();
		// Indices follow the tooltip. Type 6, Surface, has no branch below, so FoodPos stays null
		// and pos comes back.
		chosenType = RandFuncs.Sample(fish.AreaWeights);
		if(DoLog == true) {
            Debug.Log(string.Format("{0} {1}: Chosen the {2} food type to feed on.", fish.SpeciesName, fish.SpeciesNumber, chosenType));
        }
		// Loose feed and hookbait lists are only filled by the scan above, so an empty list ends
		// the choice at once.
		if(chosenType == 4 && LoosefeedAreas.Count == 0){
            if (DoLog == true) {
                Debug.Log(string.Format("{0} {1}: Loose Feed Null", fish.SpeciesName, fish.SpeciesNumber));
            }
			return pos;
		}
		if(chosenType == 5 && HookbaitAreas.Count == 0){
            if (DoLog == true) {
                Debug.Log(string.Format("{0} {1}: Hookbait Null", fish.SpeciesName, fish.SpeciesNumber));
            }
			return pos;
		}

        FoodPos = null;
		//0 = Cover, 1 = Gravel, 2 = Weed, 3 = Silt, 4 = Loose Feed, 5 = Hookbaits
        if (chosenType == 0) {
            FoodPos = GetClosestFoodArea(CoverAreas, pos, radius);
        }else if (chosenType == 1) {
            FoodPos = GetClosestFoodArea(GravelAreas, pos, radius);
        }else if (chosenType == 2) {
            FoodPos = GetClosestFoodArea(WeedAreas, pos, radius);
        }else if (chosenType == 3) {
            FoodPos = GetClosestFoodArea(SiltAreas, pos, radius);
        } else if (chosenType == 4) {
            FoodPos = GetClosestFoodArea(LoosefeedArray, pos, radius);
        } else if (chosenType == 5) {
            FoodPos = GetClosestFoodArea(HookbaitArray, pos, radius);
        }

        if (FoodPos != null) {
            if (DoLog == true) {
			    Debug.Log("Foodpos was NULL");
            }
			// The area's full position, including its y, becomes the fish's position.
			return FoodPos.transform.position;
		}else{
			return pos;
		}		
    }

	/// <summary>
	/// Casts straight down with no range limit; only a hit on "LakeBed-Ground" gives its height,
	/// and anything else gives 0.
	/// </summary>
	float GetLakebedHeight(Vector3 pos){
		RaycastHit hit;
	    if (Physics.Raycast(pos, -Vector3.up, out hit))	{
	        if (hit.collider.tag == "LakeBed-Ground")	{
			    return hit.point.y;
		    }else{
			    return 0;
		    }
	    }else{
		    return 0;
	    }
    }

    private float GetSwimDepth(float LakebedPos, AnimationCurve confidenceCurve, float currentConfidenceLevel)
    {
		// The two factors are added, and Lerp clamps their sum to 0 to 1. At air 20 or above with
		// confidence at or over the threshold, both are 0, so a lakebed at -8 gives 8. At air 10
		// or below, the result is 0.
		float tempDepth = swimDepthCurve.Evaluate(weatherScript.CalculatedRealTemp); //Get the lerp value based on air temperature.
		//Create curve based on confidence modified by temperature -> determines how close to the lakebed the fish will go.
        return Mathf.Lerp(Mathf.Abs(LakebedPos), 0, tempDepth + confidenceCurve.Evaluate(currentConfidenceLevel));
    }


	/// <summary>
	/// Picks x and z within a square of side twice the radius around the hangout, not a circle; y
	/// is always 0.
	/// </summary>
	Vector3 RandomPos(Vector3 hangoutPos, float hangoutRadius){
        float randValX = Random.Range(hangoutPos.x - hangoutRadius, hangoutPos.x + hangoutRadius);
        float randValZ = Random.Range(hangoutPos.z - hangoutRadius, hangoutPos.z + hangoutRadius);
	    return new Vector3(randValX, 0f, randValZ);
    }


    void GatherDynamicFoodAreas()
    {
        if (!GatheredDynamicAreas) {
                // Loose feed counts only below y 0; hookbaits count at y 0 or below when their
                // name lacks "Marker".
                GameObject[] loosefeed = GameObject.FindGameObjectsWithTag(LooseFeedTag);
                LoosefeedAreas = new List<GameObject>();
                for (int i = 0; i < loosefeed.Length; i++) {
                    Vector3 pos = loosefeed[i].transform.position;
                    if (pos.y < 0) {
                        LoosefeedAreas.Add(loosefeed[i]);
                    }
                }
                LoosefeedArray = LoosefeedAreas.ToArray();

                AllHookbaits = GameObject.FindGameObjectsWithTag(BaitTag);
                HookbaitAreas = new List<GameObject>();
                for (int i = 0; i < AllHookbaits.Length; i++) {
                    if (AllHookbaits[i].transform.position.y <= 0 && !AllHookbaits[i].name.Contains("Marker")) {
                        HookbaitAreas.Add(AllHookbaits[i]);
                    }
                }
                HookbaitArray = HookbaitAreas.ToArray();

                GatheredDynamicAreas = true;
            }
    }

    void CalcWeatherEffects()
    {
       
    }

    float CalcHungerRate(float waterTemperature)
    {
        return hungerRateCurve.Evaluate(waterTemperature);
    }

    float CalcWaterTemperature(float currentDepth)
    {
		//Create curve based on depth -> modifies the influence of morning/midday/evening temperature
        return Mathf.Lerp(5, weatherScript.CalculatedRealTemp, tempInfluenceCurve.Evaluate(currentDepth));
    }

    GameObject GetClosestFoodArea(GameObject[] areas, Vector3 HangoutPos, float HangoutRadius)
    {
        // An empty set gives null, which ChooseFoodType turns into no move.
        if (areas.Length == 0) {
            if (DoLog == true) {
                Debug.Log(string.Format("{0}: There are no {1} areas. Searching for an alternative food source.", name, areas.ToString()));
            }
            return null;
        }
        GameObject closestArea = null;
        float distance = Mathf.Infinity;
        foreach (GameObject go in areas) {
            Vector3 diff = go.transform.position - HangoutPos;
            var curDistance = diff.sqrMagnitude;
            // Compares squared distances with the squared radius, which avoids a square root; y
            // differences count too. With radius 10 the limit is 100, so an area at offset (6, 0,
            // 8) is exactly 100 and is left out. The logged distance is also squared.
            if (curDistance < distance && curDistance < HangoutRadius * HangoutRadius) {
                distance = curDistance;
                closestArea = go;
                if (DoLog == true) {
                    Debug.Log(string.Format("{0}: Chose the location of {1} which is {2}m away from my chosen area.", name, closestArea, distance));
                }
            }
        }
        // The counter only changes what is logged; either way null comes back.
        if (closestArea == null) {
            if(findFoodAttempts > 0) {
                findFoodAttempts--;
                if (DoLog == true) {
                    Debug.Log(name + ": No areas within my hangout range, searching again....");
                }
            } else {
                if (DoLog == true) {
                    Debug.Log(name + ": Choosing new hangout to find food.");
                }
                findFoodAttempts = 3;
            }
            return null;
        }
        return closestArea;
    }

	/// <summary>
	/// Index 0 of the fish's odds takes the bait; any other result leaves and reports it.
	/// </summary>
	private void InvestigateHookBait(DordevexVirtualFish Fish){
		//0 = take bait, 1 = spit out, leave
		int odds = RandFuncs.Sample(Fish.investigateHookbaitOdds);
		if(odds == 0){
			if(DoLog == true) {
                Debug.Log("Taking Bait......");
            }
			// After a scan this tick, only hookbaits not already listed are added; otherwise every
			// tagged bait at or below y 0 is taken afresh.
			if(GatheredDynamicAreas){
				for (int i = 0; i < AllHookbaits.Length; i++) {
					Vector3 pos = AllHookbaits[i].transform.position;
					if (pos.y <= 0 && !AllHookbaits[i].name.Contains("Marker") && !HookbaitAreas.Contains(AllHookbaits[i])) {
						HookbaitAreas.Add(AllHookbaits[i]);
					}
				}
				HookbaitArray = HookbaitAreas.ToArray();	
			}else{
				AllHookbaits = GameObject.FindGameObjectsWithTag(BaitTag);
				HookbaitAreas = new List<GameObject>();
				for (int i = 0; i < AllHookbaits.Length; i++) {
					Vector3 pos = AllHookbaits[i].transform.position;
					if (pos.y <= 0) {
						HookbaitAreas.Add(AllHookbaits[i]);
					}
				}
				HookbaitArray = HookbaitAreas.ToArray();
			}
			// The nearest bait within the fish's radius is taken; null means none was in range.
			GameObject baitObject = GetClosestFoodArea(HookbaitArray, Fish.CurrentPosition, Fish.HangoutRadius);
			if(baitObject != null){
				TakeBait(baitObject, Fish.SpeciesSize);
			}
		}else{
			if (DoLog == true) {
                Debug.Log("Bait isn't to my liking. Leaving...");
            }
            // Broadcast through the ootii MessageDispatcher for any listener of this message name.
            MessageDispatcher.SendMessage("Analytics Bait Rejected");
		}
	}

	public void TakeBait(GameObject baitObject, float fishWeight){
		baitData baitdata = baitObject.GetComponent<baitData>();
	}

	public void PossibleSplash(Vector3 pos){
        int SplashResult = RandFuncs.Sample(SplashOdds);
        if(SplashResult == 1) {
            DoSplash(pos);
        }
	}

	void DoSplash(Vector3 FishPos){
		// The splash goes on the surface plane above the fish, at y 0, with a random prefab from
		// SplashGameObjects, which must not be empty, and this object's rotation.
		Vector3 SurfacePos = new Vector3(FishPos.x, 0, FishPos.z);
		int Splashnum = RandFuncs.RndRange(0, SplashGameObjects.Length);
		Instantiate(SplashGameObjects[Splashnum], SurfacePos, transform.rotation);
	}

}
