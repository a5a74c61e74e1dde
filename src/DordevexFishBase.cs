/*
 * Drives a hooked fish's body on an A* pathfinding agent. It wanders to random points, flees when
 * the player or landing net comes close, and adjusts speed by facing and line stretch relative to
 * the rod tip. Stamina works in two levels: line tension drains a per-run pool each frame. Each
 * emptied run costs 5 overall stamina, which in turn shrinks wander radius, slows swimming and
 * lifts the model toward the surface. DordevexFish sets weightInt and the trait fields before
 * Start. The rod reel and rod tip are picked up from GameManager once they exist.
 */
using Pathfinding;
using Sirenix.OdinInspector;
using UnityEngine;

public class DordevexFishBase : MonoBehaviour
{
    [BoxGroup("Settings")] 
    public bool DoLog; 
    
    [BoxGroup("Settings")] 
    public Color LogColour = Color.cyan;
    
    [BoxGroup("Settings")] 
    [Tooltip("Turn on to show arrow on water surface in editor only")]
    public bool DebugFish;
    
    [BoxGroup("Settings")] 
    public GameObject SplashGameObject;
    
    [BoxGroup("Settings")] 
    public float StandardWanderRadius = 20;
    
    /// <summary>
    /// x is the wander radius at Erraticness 1 and y at Erraticness 0. Start blends between them
    /// and overwrites StandardWanderRadius.
    /// </summary>
    [BoxGroup("Settings")] 
    public Vector2 WanderRadius = new Vector2(2, 30);

    [BoxGroup("Settings")] 
    [Range(0, 1)] 
    public float SwimDepth = 0.5f;

    /// <summary>
    /// The flee flags clear only 2 units beyond each threshold. This gap stops fleeing from
    /// retriggering every frame at the boundary.
    /// </summary>
    [BoxGroup("Settings")] 
    public float MinDistanceBeforeFleeing = 10f;
    
    [BoxGroup("Settings")] 
    public float MinDistanceBeforeFleeingNet = 5f;

    [BoxGroup("Settings")] 
    public float MinStaminaToFlee = 10f;

    [BoxGroup("Settings")] 
    public float FleeSwimSpeed = 6; 
    
    [BoxGroup("Settings")] 
    public float RegularSwimSpeed = 2; 
    
    [BoxGroup("Settings")] 
    public float PanicDepth = 1;

    /// <summary>
    /// Default keys give no drain at tension 1 or below and full drain at 20. The result is
    /// multiplied by StaminaDeductionMultiplier, which Start overwrites from StaminaDecreaseCurve
    /// using weightInt.
    /// </summary>
    [BoxGroup("Settings")] 
    [Tooltip("How much stamina decreases, calculated by the tension on the line")]
    public AnimationCurve StaminaFromTensionCurve = new AnimationCurve(new Keyframe(1, 0), new Keyframe(20, 1));
    [BoxGroup("Settings")] 
    public float StaminaDeductionMultiplier = 2;
    [BoxGroup("Settings")] 
    [Tooltip("How much stamina increases, calculated by the fishes weight")]
    public AnimationCurve StaminaIncreaseCurve = new AnimationCurve(new Keyframe(1, 0), new Keyframe(1600, 1));
    [BoxGroup("Settings")] 
    [Tooltip("How much stamina decreases, calculated by the fishes weight")]
    public AnimationCurve StaminaDecreaseCurve = new AnimationCurve(new Keyframe(1, 0), new Keyframe(1600, 1));
    [BoxGroup("Settings")] 
    [Tooltip("How much radius decreases, calculated by the fishes remaining stamina")]
    public AnimationCurve RadiusDecreaseCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(100, 1));
    [BoxGroup("Settings")] 
    [Tooltip("How much swim speed decreases, calculated by the fishes remaining stamina")]
    public AnimationCurve SwimSpeedCurve = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(100, 1));
    
    /// <summary>
    /// Overall stamina, 0–100. It drops by 5 each time a run's stamina empties.
    /// </summary>
    [BoxGroup("Live Data")] 
    public float CurrentStamina = 100;
    /// <summary>
    /// Per-run stamina. It drains each frame by tension and refills by StaminaIncreaseRate whenever
    /// tension is below 1.
    /// </summary>
    [BoxGroup("Live Data")] 
    public float CurrentRunStamina = 100;

    [BoxGroup("Live Data")] 
    public int RunsRemaining;

    [BoxGroup("Live Data")] 
    public float WaterDepth;

    [BoxGroup("Live Data")]
    public float DistanceFromPlayer;
    
    [BoxGroup("Live Data")]
    public float DistanceFromNet;
    
    [BoxGroup("Live Data")] 
    public float DistanceFromRodTip;
    [BoxGroup("Live Data")] 
    public float FrontDistanceFromRodTip;
    [BoxGroup("Live Data")] 
    public float RearDistanceFromRodTip;
    
    [BoxGroup("Live Data")]
    public float CurrentLineTension;
    [BoxGroup("Live Data")]
    public float StaminaDecreaseRate;
    [BoxGroup("Live Data")] 
    public float StaminaIncreaseRate;
    [BoxGroup("Live Data")] 
    public float CurrentSwimSpeed;
    
    [HideInInspector]
    public float Strength;
    [HideInInspector]
    public float Erraticness;
    [HideInInspector]
    public float Speed;
    [HideInInspector]
    public float Stamina;
    
    public int weightInt;

    [BoxGroup("Live Data")] public FacingRodTip DirectionFacing = FacingRodTip.Away;
    
    private GameObject Player;
    private IAstarAI ai;
    public GameObject FishObject;

    public GameObject ArrowGameObject;
    private GameObject m_Arrow;

    private float currentRadius;

    public Gradient ArrowColourGradient;

    private Material ArrowMaterial;

    private GameObject LandingNet;

    private bool shallowTested;
    private bool Fleeing;
    private bool FleeingFromNet;
    private bool TotallyExhausted;
    
    private Seeker seeker;

    private DordevexSimpleRodReel rodAndRodReel;

    private float calculatedSwimSpeed;

    /// <summary>
    /// True for four seconds after TurnAround. During that time the away-facing speed is frozen and
    /// no new turn can start.
    /// </summary>
    private bool DidTurn = false;

    /// <summary>
    /// These child markers sit one unit ahead of and behind the fish. Comparing their distances to
    /// the rod tip tells which way it faces.
    /// </summary>
    private GameObject FrontPoint;
    private GameObject RearPoint;
    private GameObject RodTip;

    void Start()
    {
        if (DoLog)
        {
            Debug.Log(ColorLog($"Spawned fish is: {fishWeightConversion.convert(weightInt)}"));
        }
        
        FrontPoint = new GameObject("FrontPoint");
        FrontPoint.transform.SetParent(transform);
        FrontPoint.transform.localPosition = new Vector3(0,0,1);
        FrontPoint.transform.localRotation = Quaternion.identity;

        RearPoint = new GameObject("RearPoint");
        RearPoint.transform.SetParent(transform);
        RearPoint.transform.localPosition = new Vector3(0, 0, -1);
        RearPoint.transform.localRotation = Quaternion.identity;

        // Registers this fish as the game's current one so other systems can find it.
        GameManager.Instance.CurrentFishBase = this;
        
        ai = GetComponent<IAstarAI>();
        Player = GameObject.FindGameObjectWithTag("Player");
        LandingNet = GameObject.FindGameObjectWithTag("Landing Net");

        seeker = GetComponent<Seeker>();

        // Example: with WanderRadius (2, 30) and Erraticness 0.5 the radius is 16. Erraticness 0
        // gives 30, and 1 gives 2.
        StandardWanderRadius = Mathf.Lerp(WanderRadius.y, WanderRadius.x, Erraticness);

        currentRadius = StandardWanderRadius;
        StaminaDeductionMultiplier = StaminaDecreaseCurve.Evaluate(weightInt);
        StaminaIncreaseRate = StaminaIncreaseCurve.Evaluate(weightInt);
        // Every fish starts by fleeing from the player with a splash.
        FleeFromPlayer();
    }

    private void Update()
    {
        // The rod reel may be created after the fish, so it is looked up each frame until found.
        // RodTip is taken from it once.
        if (GameManager.Instance.CurrentSimpleRodReel != null && rodAndRodReel == null)
        {
            rodAndRodReel = GameManager.Instance.CurrentSimpleRodReel;
        }

        if (rodAndRodReel != null)
        {
            CurrentLineTension = rodAndRodReel.LineTension;
        }

        if (rodAndRodReel != null && RodTip == null)
        {
            RodTip = rodAndRodReel.RodTipGameObject;
        }

        // A new random destination is chosen only when no path is being computed and the current
        // one is finished or missing. shallowTested is reset so the shallow check can fire again
        // on the new leg.
        if (!ai.pathPending)
        {
            if (ai.reachedEndOfPath || !ai.hasPath)
            {
                ChooseNewPosition();
                shallowTested = false;
            }
        }

        CurrentSwimSpeed = RegularSwimSpeed * SwimSpeedCurve.Evaluate(CurrentStamina);
 
        if (rodAndRodReel != null)
        {
            
            if (DirectionFacing == FacingRodTip.Away)
            {
                if (!DidTurn)
                {
                    // LineStretch is treated as a percentage. Example: swim speed 2 at stretch 50
                    // gives 1.05, and Lerp clamps stretch of 100 or more to 0.1, which triggers
                    // the turn.
                    calculatedSwimSpeed = Mathf.Lerp(CurrentSwimSpeed, 0.1f, rodAndRodReel.LineStretch / 100);
                }
                
                // RodTip is already set above whenever the rod reel exists, so TurnAround can use
                // it.
                if (!DidTurn && calculatedSwimSpeed <= 0.1f)
                {
                    TurnAround();
                }
            }
            else if (DirectionFacing == FacingRodTip.Towards)
            {
                // A fish swimming toward the rod speeds up with stretch, up to double. Example: 2
                // at stretch 50 gives 3.
                calculatedSwimSpeed = Mathf.Lerp(CurrentSwimSpeed,  CurrentSwimSpeed * 2,  rodAndRodReel.LineStretch / 100);
            }
            else if (DirectionFacing == FacingRodTip.Side)
            {
                calculatedSwimSpeed = CurrentSwimSpeed;
            }
            
            ai.maxSpeed = calculatedSwimSpeed;
        }
        
        
        if (!TotallyExhausted)
        {
            // At tension below 1 the default tension curve gives zero drain, so a slack line gives
            // a net gain each frame.
            if (CurrentLineTension < 1 && CurrentRunStamina < 100)
            {
                CurrentRunStamina += StaminaIncreaseRate;
            }
            
            StaminaDecreaseRate = (StaminaFromTensionCurve.Evaluate(CurrentLineTension) * StaminaDeductionMultiplier);

            if (CurrentRunStamina > 0)
            {
                CurrentRunStamina -= StaminaDecreaseRate;
            }
            else
            {
                // Runs once the run pool reaches zero or below. The whole block stops after total
                // exhaustion, so stamina is frozen from then on.
                ProcessRunEnd();
            }
        }
        
        
        // Radius follows overall stamina each frame. The default curve is flat at 1, so the radius
        // is not reduced unless the curve is edited.
        currentRadius = StandardWanderRadius * RadiusDecreaseCurve.Evaluate(CurrentStamina);
    }

    void TurnAround()
    {
        DidTurn = true;
        
        if (DoLog)
        {
            Debug.Log(ColorLog("Turning around.."));
        }
        
        // The target is a random point inside a sphere around the midpoint between fish and rod
        // tip, with radius half the last measured distance. Example: 20 units away gives a target
        // within 10 of a point 10 units toward the tip. The target is flattened to y 0.
        var MidPoint = Vector3.Lerp(transform.position, RodTip.transform.position, 0.5f);

        var newPosition = Random.insideUnitSphere * DistanceFromRodTip / 2;
        newPosition += MidPoint;
        newPosition.y = 0;
        ai.destination = newPosition;
        ai.maxSpeed = RegularSwimSpeed * SwimSpeedCurve.Evaluate(CurrentStamina);
        ai.SearchPath();
        
        vp_Timer.In(4, FinishedTurn);
    }

    private void FinishedTurn()
    {
        DidTurn = false;
    }

    void ProcessRunEnd()
    {
        if (DoLog)
        {
            Debug.Log(ColorLog("Current Run, exhausted..."));
        }

        // Starting from 100, twenty run ends bring overall stamina to 0. The twenty-first marks
        // the fish totally exhausted.
        if (CurrentStamina > 0)
        {
            CurrentRunStamina = 100;
            if (DoLog)
            {
                Debug.Log(ColorLog("Starting new run..."));
            }
            ChooseNewPosition();
            CurrentStamina -= 5;
        }
        else
        {
            if (DoLog)
            {
                Debug.Log(ColorLog("Completely exhausted..."));
            }
            
            TotallyExhausted = true;
            // Rolls the model 90 degrees onto its side to show a spent fish.
            FishObject.transform.localRotation = Quaternion.Euler(0, 0f, 90);
        }
    }

    private void LateUpdate()
    {
        // This covers the case where the base was spawned without DordevexFish assigning
        // FishObject.
        if (FishObject == null && transform.childCount > 0)
        {
            FishObject = transform.GetChild(0).gameObject;
        }

        WaterDepth = transform.position.y;

        if (FishObject != null)
        {
            // The base swims below y 0, so lifting the model by |WaterDepth| brings it to the
            // surface. Full stamina keeps it 0.2 up. Example: base at -3 with stamina 50 lifts the
            // model 1.6, to -1.4.
            FishObject.transform.localPosition = new Vector3(0, Mathf.Lerp(Mathf.Abs(WaterDepth), 0.2f, CurrentStamina / 100), 0);
        }

        DistanceFromPlayer = Vector3.Distance(transform.position, Player.transform.position);
        
        // Each flee flag blocks both flee triggers. The fish therefore commits to one flee at a
        // time and does not flee below MinStaminaToFlee.
        if (DistanceFromPlayer <= MinDistanceBeforeFleeing && CurrentStamina >= MinStaminaToFlee && !FleeingFromNet && !Fleeing)
        {
            FleeFromPlayer();
        }

        if (DistanceFromPlayer > MinDistanceBeforeFleeing + 2)
        {
            Fleeing = false;
        }
        
        DistanceFromNet = Vector3.Distance(transform.position, LandingNet.transform.position);
        
        if (DistanceFromNet <= MinDistanceBeforeFleeingNet && CurrentStamina >= MinStaminaToFlee && !FleeingFromNet && !Fleeing)
        {
            FleeFromNet();
        }
        
        if (DistanceFromNet > MinDistanceBeforeFleeingNet + 2)
        {
            FleeingFromNet = false;
        }

        if (RodTip != null)
        {
            FrontDistanceFromRodTip = Vector3.Distance(FrontPoint.transform.position, RodTip.transform.position);
            RearDistanceFromRodTip = Vector3.Distance(RearPoint.transform.position, RodTip.transform.position);
            
            DistanceFromRodTip = Vector3.Distance(transform.position, RodTip.transform.position);

            // If the rear marker is farther from the tip than the front, the nose points at the
            // rod. Side is chosen only on an exact tie.
            if (RearDistanceFromRodTip > FrontDistanceFromRodTip)
            {
                DirectionFacing = FacingRodTip.Towards;
            }
            else if (RearDistanceFromRodTip < FrontDistanceFromRodTip)
            {
                DirectionFacing = FacingRodTip.Away;
            }
            else if (RearDistanceFromRodTip == FrontDistanceFromRodTip)
            {
                DirectionFacing = FacingRodTip.Side;
            }
        }

        // Only well-rested fish react to shallow water, and only once per path leg until
        // shallowTested is reset.
        if (Mathf.Abs(WaterDepth) < PanicDepth && CurrentStamina > 30 && !shallowTested)
        {
            if (DoLog)
            {
                Debug.Log(ColorLog("Water too shallow!"));
            }
            
            shallowTested = true;
            ChooseNewPosition();
        }
    }

    private void FleeFromPlayer()
    {
        Fleeing = true;
        // The splash is placed just above y 0, the height that destinations are flattened to.
        Instantiate(SplashGameObject, new Vector3(transform.position.x, 0.01f, transform.position.z), Quaternion.identity);
        
        if (DoLog)
        {
            Debug.Log(ColorLog("Fleeing from player!"));
        }
        int radius = 10000;
        // The library searches for a path leading away from the player's position. The radius and
        // spread values are passed straight to its flee search.
        FleePath path = FleePath.Construct(transform.position, Player.transform.position, radius);
        path.aimStrength = 1;
        path.spread = 4000;
        seeker.StartPath(path, FleePathCompleted);
    }

    private void FleeFromNet()
    {
        FleeingFromNet = true;
        Instantiate(SplashGameObject, new Vector3(transform.position.x, 0.01f, transform.position.z), Quaternion.identity);
        
        if (DoLog)
        {
            Debug.Log(ColorLog("Fleeing from Net!"));
        }
        
        int radius = 10000;
        FleePath path = FleePath.Construct(transform.position, LandingNet.transform.position, radius);
        path.aimStrength = 1;
        path.spread = 4000;
        seeker.StartPath(path, FleePathCompleted);
    }

    void FleePathCompleted(Path p)
    {
        if (DoLog)
        {
            Debug.Log(ColorLog("Flee Path Created."));
        }
        
        // Only the flee path's final node is kept. The agent then plans its own path there through
        // SearchPath.
        ai.destination = (Vector3)p.path[p.path.Count - 1].position;
        RandomSpeed(FleeSwimSpeed);
        ai.SearchPath();
    }

    void ChooseNewPosition()
    {
        if (DoLog)
        {
            Debug.Log(ColorLog("Picking new random position."));
        }
        
        ai.destination = PickRandomPoint();
        RandomSpeed(RegularSwimSpeed);
        ai.SearchPath();
    }

    float RandomSpeed(float speed)
    {
        // Random.Range on floats includes both ends, so 2 gives a speed between 1.7 and 2.3.
        CurrentSwimSpeed = Random.Range(speed - 0.3f, speed + 0.3f);
        return CurrentSwimSpeed;
    }

    Vector3 PickRandomPoint()
    {
        // Above 50 stamina the fish wanders around itself. At or below 50 it wanders around the
        // rod tip, which requires RodTip to be set, so a tiring fish drifts toward the angler.
        Vector3 point = Random.insideUnitSphere * currentRadius;

        if (CurrentStamina > 50)
        {
            point += ai.position;
        }
        else
        {
            point += RodTip.transform.position;
        }

        point.y = 0;

        return point;
    }
    
    public enum FacingRodTip
    {
        Towards,
        Away,
        Side
    }

    string ColorLog(string message)
    {
        // Each colour channel is scaled to a byte and written as two hex digits. The default cyan
        // (0, 1, 1) yields "<color=#00FFFF>" for Unity rich-text logs.
        return $"<color=#{(byte)(LogColour.r * 255):X2}{(byte)(LogColour.g * 255):X2}{(byte)(LogColour.b * 255):X2}>{message}</color>";
    }
}
