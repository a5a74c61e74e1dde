/*
 * Serializable holder of a name, volume, final-warning flag and clip arrays for times of day,
 * greetings and warnings.
 */
using UnityEngine;

[System.Serializable]
public class DordevexVoiceActor {
    public string Name;
    public float Volume;
    public bool UseFinalWarnings;
    public AudioClip[] MorningClips;
    public AudioClip[] AfternoonClips;
    public AudioClip[] EveningClips;
    public AudioClip[] GreetingClips;
    public AudioClip[] WarningClips;
    public AudioClip[] FinalWarningClips;
}
