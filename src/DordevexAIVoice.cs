/*
 * Plays spoken lines from one voice actor, picked at random at Start, when a collider named "Front
 * Trigger" or "Rear Trigger" enters this object's trigger. A front hit plays a warning clip; if
 * the actor allows it, the clips switch to final warnings after a set count. A rear hit plays
 * either a greeting or a clip matched to the in-game hour read from TOD_Sky. Each playback sets
 * isPlaying and hands the clip length, with StoppedPlayingClip, to vp_Timer.In. StoppedPlayingClip
 * clears the flag, and until then new trigger hits are ignored, so a new line does not start while
 * one is playing.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[RequireComponent(typeof(AudioSource))]
public class DordevexAIVoice : MonoBehaviour
{
    /// <summary>
    /// Pool of voice actors; Start picks exactly one, and all later clips come from that actor for
    /// this component's lifetime.
    /// </summary>
    public DordevexVoiceActor[] Actors;
    /// <summary>
    /// Passed to RandFuncs.Sample on every front hit; a warning plays only when the sample returns
    /// 1.
    /// </summary>
    public float[] FrontOdds;
    /// <summary>
    /// Passed to RandFuncs.Sample on every rear hit; a sample of 1 is needed before any rear line
    /// plays.
    /// </summary>
    public float[] RearOdds;
    /// <summary>
    /// Sampled with the rear odds; a result of 1 picks a greeting, and 0 picks an hour-based clip.
    /// </summary>
    public float[] RandomGreetingOdds;
    /// <summary>
    /// Number of plain warnings before final warnings start; one full cycle is twice this many
    /// warnings.
    /// </summary>
    public int TimesToWarn = 4;
    int ActorNumber;
    AudioSource audioSource;
    int Hour;
    /// <summary>
    /// Position in the warning cycle, counted only when final warnings are enabled; it wraps back
    /// to 0 after TimesToWarn * 2.
    /// </summary>
    int WarnedCount;
    bool UseFinalWarning;
    TOD_Sky sky;
    /// <summary>
    /// True from the moment a clip starts until the vp_Timer callback for that clip runs.
    /// </summary>
    bool isPlaying;

    // Use this for initialization
    void Start ()
    {
        sky = FindObjectOfType<TOD_Sky>();
        audioSource = GetComponent<AudioSource>();
        // The actor index is fixed here and used for every clip lookup that follows.
        ActorNumber = RandFuncs.RndRange(0, Actors.Length);
        UseFinalWarning = Actors[ActorNumber].UseFinalWarnings;
        // A volume of 0 or less leaves the AudioSource's own volume in place.
        if(Actors[ActorNumber].Volume > 0)
        {
            audioSource.volume = Actors[ActorNumber].Volume;
        }
	}

    void DoFrontVoice()
    {
        if(!isPlaying)
        {
            if (RandFuncs.Sample(FrontOdds) == 1)
            {

                if(UseFinalWarning == true)
                {
                    // With TimesToWarn = 4, counts 0 to 3 play plain warnings and counts 4 to 7
                    // play final warnings; the eighth warning then resets the count to 0.
                    if (WarnedCount >= TimesToWarn)
                    {
                        int randNum = RandFuncs.RndRange(0, Actors[ActorNumber].FinalWarningClips.Length);
                        isPlaying = true;
                        audioSource.PlayOneShot(Actors[ActorNumber].FinalWarningClips[randNum]);
                        vp_Timer.In(Actors[ActorNumber].FinalWarningClips[randNum].length, StoppedPlayingClip);
                    }
                    else
                    {
                        int randNum = RandFuncs.RndRange(0, Actors[ActorNumber].WarningClips.Length);
                        isPlaying = true;
                        audioSource.PlayOneShot(Actors[ActorNumber].WarningClips[randNum]);
                        vp_Timer.In(Actors[ActorNumber].WarningClips[randNum].length, StoppedPlayingClip);
                    }
                    // The count advances after either kind of warning, so the final warnings fill
                    // the second half of the cycle.
                    WarnedCount++;
                    if (WarnedCount >= (TimesToWarn * 2))
                    {
                        WarnedCount = 0;
                    }
                }
                else
                {
                    int randNum = RandFuncs.RndRange(0, Actors[ActorNumber].WarningClips.Length);
                    isPlaying = true;
                    audioSource.PlayOneShot(Actors[ActorNumber].WarningClips[randNum]);
                    vp_Timer.In(Actors[ActorNumber].WarningClips[randNum].length, StoppedPlayingClip);
                }
            }
        }
    }

    void DoRearVoice()
    {
        if (!isPlaying)
        {
            // Both samples are drawn on every rear hit, even when the rear sample rules out
            // playing anything.
            int rear = RandFuncs.Sample(RearOdds), greeting = RandFuncs.Sample(RandomGreetingOdds);
            if (rear == 1 && greeting == 0)
            {
                // The hour comes from the TOD_Sky found at Start and picks a clip set below.
                Hour = sky.Cycle.DateTime.Hour;

                // Hours 0 to 12 use morning clips, 13 to 17 afternoon clips and 18 to 23 evening
                // clips; for example, hour 15 plays an afternoon clip.
                if (Hour >= 0 && Hour <= 12)
                {
                    int randNum = RandFuncs.RndRange(0, Actors[ActorNumber].MorningClips.Length);
                    isPlaying = true;
                    audioSource.PlayOneShot(Actors[ActorNumber].MorningClips[randNum]);
                    vp_Timer.In(Actors[ActorNumber].MorningClips[randNum].length, StoppedPlayingClip);
                }
                if (Hour >= 13 && Hour <= 17)
                {
                    int randNum = RandFuncs.RndRange(0, Actors[ActorNumber].AfternoonClips.Length);
                    isPlaying = true;
                    audioSource.PlayOneShot(Actors[ActorNumber].AfternoonClips[randNum]);
                    vp_Timer.In(Actors[ActorNumber].AfternoonClips[randNum].length, StoppedPlayingClip);
                }
                if (Hour >= 18 && Hour <= 23)
                {
                    int randNum = RandFuncs.RndRange(0, Actors[ActorNumber].EveningClips.Length);
                    isPlaying = true;
                    audioSource.PlayOneShot(Actors[ActorNumber].EveningClips[randNum]);
                    vp_Timer.In(Actors[ActorNumber].EveningClips[randNum].length, StoppedPlayingClip);
                }

            }
            else if (rear == 1 && greeting == 1)
            {
                int randNum = RandFuncs.RndRange(0, Actors[ActorNumber].GreetingClips.Length);
                isPlaying = true;
                audioSource.PlayOneShot(Actors[ActorNumber].GreetingClips[randNum]);
                vp_Timer.In(Actors[ActorNumber].GreetingClips[randNum].length, StoppedPlayingClip);
            }
        }
    }

    public void OnTriggerEnter(Collider collider)
    {
        // Triggers are told apart only by an exact match on their GameObject name.
        if(collider.gameObject.name == "Front Trigger")
        {
            DoFrontVoice();
        }
        else if (collider.gameObject.name == "Rear Trigger")
        {
            DoRearVoice();
        }
    }

    private void StoppedPlayingClip()
    {
        isPlaying = false;
    }
}
