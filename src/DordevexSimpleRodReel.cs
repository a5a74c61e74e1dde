/*
 * Simulates a fishing reel's line, drag clutch and reel-in each frame from the distance between a
 * rod tip and a hook. Update first captures that distance as the paid-out line, then treats how
 * far the hook has moved beyond it as tension. Curves turn tension into stretch, pounds of pull
 * and rod bend, and line is let out when the pull in ounces beats the clutch setting. Player input
 * and inspector buttons change the clutch and reel speed levels, while reeling shortens the line.
 * OnUsingRod and StopUsingRod start and reset a session, and the audio, reel animation speeds and
 * rod bend follow that state.
 */
using Rewired;
using Sirenix.OdinInspector;
using UnityEngine;

public class DordevexSimpleRodReel : MonoBehaviour
{
    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    [PropertyTooltip("Clutch strength in ounces")]
    public AnimationCurve ClutchCurve = new AnimationCurve(new Keyframe(0f, 0.2f), new Keyframe(9f, 112f), new Keyframe(10f, 10000f));

    /// <summary>
    /// Maps tension to a stretch percentage from 0 to 100; the time of its second key is moved at
    /// runtime to MaxTensionDistance, so the tension that gives full stretch depends on fish
    /// weight.
    /// </summary>
    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public AnimationCurve CurrentStretchCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 100f));

    /// <summary>
    /// Sampled at half the fish weight in pounds to give the tension at which the line reaches full
    /// stretch.
    /// </summary>
    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public AnimationCurve MaxStretchCurve = new AnimationCurve(new Keyframe(1f, 0.01f), new Keyframe(1600f, 2f));

    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public AnimationCurve LineOutCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(2f, 3f));

    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    [PropertyTooltip("This curve calculates the effect of the clutch on the line out speed")]
    public AnimationCurve LineOutRateCurve = new AnimationCurve(new Keyframe(0f, 10f), new Keyframe(10f, 0f));

    [PropertyTooltip("This curve calculates the pitch of the clutch sound via the line out speed")]
    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public AnimationCurve ClutchPitchCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(10f, 2f));

    [PropertyTooltip("This curve calculates the speed of reeling in via the reeling in speed adjuster, it multiplies the reel in speed via the ammount in the curve")]
    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public AnimationCurve ReelInSpeedCurve = new AnimationCurve(new Keyframe(1f, 0f), new Keyframe(5f, 3f));

    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public AnimationCurve RodBendCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(5f, 1f));

    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public float LineOutRate = 0.1f;

    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public float ReelInRate = 0.1f;

    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public float MinLineOut = 0.1f;

    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    [PropertyTooltip("Line tension is multiplied by this ammount to calculate line deterioration when too much pressure on line.")]
    public float LineDeteriorationSpeed = 10f;

    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public float LineBreakingStrain = 12f;

    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public float AnimationMultiplier = 20f;

    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public bool DoLog;

    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public GameObject RodTipGameObject;

    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public GameObject HookGameObject;

    [Title("Sound FX", null, TitleAlignments.Left, true, true)]
    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public AudioClip ClutchSound;

    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public AudioClip ClutchSetSound;

    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public AudioClip LineSnapSound;

    [BoxGroup("Settings", showLabel: true, centerLabel: true)]
    public AudioClip ReelInSound;

    [Title("Clutch Data", null, TitleAlignments.Left, true, true)]
    [BoxGroup("Live Data", showLabel: true, centerLabel: true, order: 1)]
    [Range(0f, 10f)]
    public int ClutchLevel = 5;

    [Range(1f, 5f)]
    [BoxGroup("Live Data", showLabel: true, centerLabel: true, order: 1)]
    public int ReelInSpeedLevel = 3;

    [ReadOnly]
    [BoxGroup("Live Data", showLabel: true, centerLabel: true, order: 1)]
    public float TipHookDistance;

    [ReadOnly]
    [BoxGroup("Live Data", showLabel: true, centerLabel: true, order: 1)]
    public float LineOut;

    [ReadOnly]
    [BoxGroup("Live Data", showLabel: true, centerLabel: true, order: 1)]
    public float LineTension;

    [ReadOnly]
    [BoxGroup("Live Data", showLabel: true, centerLabel: true, order: 1)]
    public float LineTensionLbs;

    [BoxGroup("Live Data", showLabel: true, centerLabel: true, order: 1)]
    [ReadOnly]
    public float ClutchPressure;

    [BoxGroup("Live Data", showLabel: true, centerLabel: true, order: 1)]
    [ReadOnly]
    public float ClutchPressureLbs;

    [ReadOnly]
    [BoxGroup("Live Data", showLabel: true, centerLabel: true, order: 1)]
    public float ClutchFriction;

    [BoxGroup("Live Data", showLabel: true, centerLabel: true, order: 1)]
    [ProgressBar(0.0, 100.0, 0.15f, 0.47f, 0.74f)]
    public float LineCondition = 100f;

    [BoxGroup("Live Data", showLabel: true, centerLabel: true, order: 1)]
    [ReadOnly]
    public float FinalLineOutRate;

    [ReadOnly]
    [BoxGroup("Live Data", showLabel: true, centerLabel: true, order: 1)]
    [PropertyTooltip("Fish Weight in lbs")]
    public int FishWeight;

    [ProgressBar(0.0, 100.0, 0.15f, 0.47f, 0.74f)]
    [BoxGroup("Live Data", showLabel: true, centerLabel: true, order: 1)]
    public float LineStretch;

    [BoxGroup("Live Data", showLabel: true, centerLabel: true, order: 1)]
    [ReadOnly]
    public float lbsOfForce;

    [BoxGroup("Live Data", showLabel: true, centerLabel: true, order: 1)]
    [ReadOnly]
    public float MaxTensionDistance;

    private DordevexFishWeight fishWeightScript;

    private AudioSource ClutchSource;

    private AudioSource ReelInSource;

    private AudioSource OneShotSource;

    private bool LineSnapped;

    /// <summary>
    /// Limits the line-out log to once per spell of slipping drag.
    /// </summary>
    private bool LogSent;

    private bool UsingRod;

    private bool ReelingIn;

    private FishingRod fishingRodScript;

    private reelAnimationB reelAnimationScript;

    private Player player;

    /// <summary>
    /// Set once the starting tip-to-hook distance has been captured; StopUsingRod clears it so the
    /// next session captures the distance again.
    /// </summary>
    private bool SetDistance;

    private void Awake()
    {
        fishingRodScript = GetComponentInChildren<FishingRod>();
        reelAnimationScript = GetComponentInChildren<reelAnimationB>();
        player = ReInput.players.GetPlayer(0);
        // ClutchSource and ReelInSource loop their clips for as long as their action lasts, while
        // OneShotSource plays the clicks and the snap sound; a spatial blend of 1 makes all three
        // fully 3D.
        ClutchSource = base.gameObject.AddComponent<AudioSource>();
        OneShotSource = base.gameObject.AddComponent<AudioSource>();
        ReelInSource = base.gameObject.AddComponent<AudioSource>();
        ClutchSource.playOnAwake = false;
        ReelInSource.playOnAwake = false;
        ClutchSource.loop = true;
        ReelInSource.loop = true;
        ClutchSource.clip = ClutchSound;
        ReelInSource.clip = ReelInSound;
        ClutchSource.spatialBlend = 1f;
        OneShotSource.spatialBlend = 1f;
        ReelInSource.spatialBlend = 1f;
    }

    private void Update()
    {
        // Nothing runs, not even input, until both the tip and hook objects are assigned.
        if (RodTipGameObject != null && HookGameObject != null)
        {
            if (!SetDistance)
            {
                // Setting LineOut to the current distance makes tension start at zero.
                SetDistance = true;
                TipHookDistance = Vector3.Distance(RodTipGameObject.transform.position, HookGameObject.transform.position);
                LineOut = TipHookDistance;
            }

            if (UsingRod)
            {
                ProcessInput();
            }
            
            // Runs when a fish is current and no weight has been read yet, and StopUsingRod sets
            // FishWeight back to 0 so the next fish is read. The integer division drops the
            // remainder, so 40 gives 2, and any value under 16 gives 0, which makes the block run
            // again next frame.
            if (GameManager.Instance.CurrentFishBase != null && FishWeight == 0)
            {
                FishWeight = GameManager.Instance.CurrentFishBase.weightInt / 16;
                MaxTensionDistance = MaxStretchCurve.Evaluate(FishWeight / 2f);
                // Keyframe is a struct, so the copy is edited and then written back with MoveKey.
                Keyframe key = CurrentStretchCurve[1];
                key.time = MaxTensionDistance;
                CurrentStretchCurve.MoveKey(1, key);
            }
            TipHookDistance = Vector3.Distance(RodTipGameObject.transform.position, HookGameObject.transform.position);
            // A slack line gives zero tension; a tip-to-hook distance of 5.5 with LineOut at 5
            // gives 0.5.
            LineTension = Mathf.Clamp(TipHookDistance - LineOut, 0f, 10000f);

            if (UsingRod && !LineSnapped)
            {
                LineStretch = CurrentStretchCurve.Evaluate(LineTension);
                fishingRodScript.bendWeight = RodBendCurve.Evaluate(LineTension);
                // Lerp clamps its fraction, so pull runs from 0 to half the fish weight; a stretch
                // of 50 on a 10 lb fish gives 2.5 lbs.
                LineTensionLbs = Mathf.Lerp(0f, FishWeight / 2f, LineStretch / 100f);
                ClutchPressure = ClutchCurve.Evaluate(ClutchLevel);
                // The rate grows with tension and falls with clutch level; with the defaults,
                // tension 0.5 at level 0 gives 0.1 * 1 * 10 = 1 unit per second.
                FinalLineOutRate = LineOutRate * (LineTension * 2f) * LineOutRateCurve.Evaluate(ClutchLevel);
                ClutchSource.pitch = ClutchPitchCurve.Evaluate(FinalLineOutRate);
                if (LineTensionLbs >= LineBreakingStrain)
                {
                    // Each frame's loss is capped at 100; tension 1 with a speed of 10 over a 0.02
                    // s frame costs 0.2 condition.
                    LineCondition -= Mathf.Clamp(LineTension * LineDeteriorationSpeed * Time.deltaTime, 0f, 100f);
                }
                if (LineCondition <= 0f)
                {
                    // Once the line has snapped, this branch is skipped on later frames, leaving
                    // sound, animation and bend stopped until OnUsingRod clears the flag.
                    LineSnapped = true;
                    OneShotSource.PlayOneShot(LineSnapSound);
                    StopEverything();
                    Debug.Log("Line Snapped!");
                }
                if (ReelingIn)
                {
                    if (!ReelInSource.isPlaying)
                    {
                        ReelInSource.Play();
                    }
                    // The check comes before the subtraction, so the last step can end a little
                    // under MinLineOut.
                    if (LineOut > MinLineOut)
                    {
                        LineOut -= ReelInRate * ReelInSpeedCurve.Evaluate(ReelInSpeedLevel) * Time.deltaTime;
                    }
                    // Animation speed uses ReelInRate only, not the speed level.
                    reelAnimationScript.reelInSpeed = ReelInRate * AnimationMultiplier;
                }
                else
                {
                    ReelInSource.Stop();
                    reelAnimationScript.reelInSpeed = 0f;
                }
                // Pull in pounds times 16 gives ounces, the unit of ClutchCurve; 2.5 lbs is 40 oz,
                // which slips any clutch set below 40 oz.
                if (LineTensionLbs * 16f > ClutchPressure)
                {
                    if (!ClutchSource.isPlaying)
                    {
                        ClutchSource.Play();
                    }
                    reelAnimationScript.dragSpeed = FinalLineOutRate * AnimationMultiplier;
                    // Paying out line raises LineOut and so lowers tension on the next frame,
                    // which is how the drag eases the pressure.
                    LineOut += FinalLineOutRate * Time.deltaTime;
                    if (DoLog && !LogSent)
                    {
                        SendLogOnce();
                    }
                }
                else
                {
                    if (ClutchSource.isPlaying)
                    {
                        ClutchSource.Stop();
                    }
                    reelAnimationScript.dragSpeed = 0f;
                    // Clearing the flag here lets the next slip log again.
                    LogSent = false;
                }
            }
            else
            {
                if (ClutchSource.isPlaying)
                {
                    ClutchSource.Stop();
                }
                if (ReelInSource.isPlaying)
                {
                    ReelInSource.Stop();
                }
                reelAnimationScript.dragSpeed = 0f;
                reelAnimationScript.reelInSpeed = 0f;
                fishingRodScript.bendWeight = 0f;
            }
        }
    }

    private void ProcessInput()
    {
        // Reads Rewired player 0, fetched in Awake: holding Reel In reels the line in, and each
        // press of Drag Up or Drag Down moves the clutch one level.
        ReelingIn = player.GetButton("Reel In");

        if (player.GetButtonDown("Drag Up"))
        {
            IncreaseClutch();
        }
        if (player.GetButtonDown("Drag Down"))
        {
            DecreaseClutch();
        }
    }

    [Button(Sirenix.OdinInspector.ButtonSizes.Small)]
    private void ReelIn()
    {
        ReelingIn = true;
    }

    [Button(Sirenix.OdinInspector.ButtonSizes.Small)]
    private void StopReelIn()
    {
        ReelingIn = false;
    }

    [Button(Sirenix.OdinInspector.ButtonSizes.Small)]
    private void IncreaseClutch()
    {
        // The click plays only when the level actually changes.
        if (ClutchLevel < 10)
        {
            OneShotSource.PlayOneShot(ClutchSetSound);
            ClutchLevel++;
        }
    }

    [Button(Sirenix.OdinInspector.ButtonSizes.Small)]
    private void DecreaseClutch()
    {
        if (ClutchLevel > 0)
        {
            OneShotSource.PlayOneShot(ClutchSetSound);
            ClutchLevel--;
        }
    }

    [Button(Sirenix.OdinInspector.ButtonSizes.Small)]
    private void IncreaseReelInSpeed()
    {
        if (ReelInSpeedLevel < 5)
        {
            ReelInSpeedLevel++;
            // The reel sound's pitch follows the curve; with the defaults, level 5 gives 0.8 +
            // 3/20 = 0.95.
            ReelInSource.pitch = 0.8f + ReelInSpeedCurve.Evaluate(ReelInSpeedLevel) / 20f;
        }
    }

    [Button(Sirenix.OdinInspector.ButtonSizes.Small)]
    private void DecreaseReelInSpeed()
    {
        if (ReelInSpeedLevel > 1)
        {
            ReelInSpeedLevel--;
            ReelInSource.pitch = 0.8f + ReelInSpeedCurve.Evaluate(ReelInSpeedLevel) / 20f;
        }
    }

    public void OnUsingRod()
    {
        UsingRod = true;
        // Registers this reel as the game's current one and starts the session with a fresh line.
        GameManager.Instance.CurrentSimpleRodReel = this;
        LineCondition = 100f;
        LineSnapped = false;
        if (DoLog)
        {
            Debug.Log(string.Format("Now using {0}", name));
        }
    }

    public void StopUsingRod()
    {
        UsingRod = false;
        // Clearing SetDistance and FishWeight makes the next session re-measure the line and
        // re-read the fish.
        SetDistance = false;
        FishWeight = 0;
        StopEverything();
        if (DoLog)
        {
            Debug.Log(string.Format("No longer using {0}", name));
        }
    }

    private void SendLogOnce()
    {
        LogSent = true;
        if (DoLog)
        {
            Debug.Log(string.Format("{0} is letting line out...", name));
        }
    }

    /// <summary>
    /// Stops the looping sounds and zeroes the reel animation speeds and rod bend; called when the
    /// line snaps and when use of the rod stops.
    /// </summary>
    private void StopEverything()
    {
        if (ClutchSource.isPlaying)
        {
            ClutchSource.Stop();
        }
        if (ReelInSource.isPlaying)
        {
            ReelInSource.Stop();
        }
        reelAnimationScript.dragSpeed = 0f;
        reelAnimationScript.reelInSpeed = 0f;
        fishingRodScript.bendWeight = 0f;
    }
}
